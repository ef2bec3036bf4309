using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every ThrowDelay seconds throws a pooled food from here so it lands on a random landing point
/// after FlightTime seconds, and marks that point with a throw indicator.
/// </summary>
public class FoodThrower : ShellGameObject
{
    public FoodObjectPooler _FoodObjectPooler;
    public ThrowIndicatorObjectPooler _ThrowIndicatorObjectPooler;
    public List<Transform> LandingPointList;
    public float ThrowDelay = 3f;
    public float FlightTime = 1.5f;

    void Start()
    {
        StartCoroutine(throwLogic());
    }

    IEnumerator throwLogic()
    {
        while (true)
        {
            yield return new WaitForSeconds(ThrowDelay);

            Food food = _FoodObjectPooler.RequestObject(true).GetComponent<Food>();
            food.transform.position = transform.position;
            food.IsThrown = true;

            Vector3 landingPoint = LandingPointList[UnityEngine.Random.Range(0, LandingPointList.Count)].position;
            _ThrowIndicatorObjectPooler.RequestObject(true).transform.position = landingPoint;

            // Solves d = v * t + g * t * t / 2 for v, so the food reaches the point after FlightTime.
            Vector3 distance = landingPoint - transform.position;
            food.GetComponent<Rigidbody>().velocity = (distance - 0.5f * Physics.gravity * FlightTime * FlightTime) / FlightTime;
        }
    }
}
