/*
 * Animates the x scale of a border Image between zero and the width it had at Start. It grows or
 * shrinks by Speed units per second. Grow and Shrink each start a coroutine and share the
 * isProcessing flag. A call made while either animation runs is ignored until that coroutine
 * clears the flag at its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BorderExpander : ShellGameObject
{
    public Image BorderImage;
    public float Speed = 100f;
    public bool ShrinkedAtStart = true;

    bool isProcessing;

    private float maxScale;
    private float minScale;

    private void Start() {
        // maxScale is captured only here, and it is the upper clamp for every later Grow.
        maxScale = BorderImage.gameObject.transform.localScale.x;
        if (ShrinkedAtStart) {
            var targeScale = BorderImage.gameObject.transform.localScale;
            SetScale(0f, targeScale.y, targeScale.z);
        }
    }

    public void SetBorderColor(Color col) {
        BorderImage.color = col;
    }

    public void Grow() {
        if (isProcessing) {
            return;
        }
        isProcessing = true;
        StartCoroutine(growLogic());
    }
    public void Shrink()
    {
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        StartCoroutine(shrinkLogic());
    }

    private void SetScale(float x, float y, float z) {
        var targeScale = BorderImage.gameObject.transform.localScale;
        targeScale.x = x;
        targeScale.y = y;
        targeScale.z = z;
        BorderImage.gameObject.transform.localScale = targeScale;
    }

    IEnumerator growLogic() {
        Vector3 targeScale = BorderImage.gameObject.transform.localScale;
        // Growth always restarts from zero, even if the border was partly shown.
        targeScale.x = 0f;
        BorderImage.gameObject.transform.localScale = targeScale;

        Vector3 checkTargeScale;
        do {
            targeScale = BorderImage.gameObject.transform.localScale;
            // With Speed 100 and a 0.016 s frame, the step is 1.6. The clamp cuts that to
            // maxScale, so a width of 1 is reached in a single frame.
            targeScale.x += Time.deltaTime * Speed;
            targeScale.x = Mathf.Clamp(targeScale.x, 0f, maxScale);
            BorderImage.gameObject.transform.localScale = targeScale;
            yield return null;

            checkTargeScale = BorderImage.gameObject.transform.localScale;
        } while (checkTargeScale.x < maxScale);

        // Writes the full width once more after the loop, taking y and z from the last frame's
        // values.
        SetScale(maxScale, targeScale.y, targeScale.z);

        isProcessing = false;
    }

    IEnumerator shrinkLogic()
    {
        Vector3 targeScale = BorderImage.gameObject.transform.localScale;
        targeScale.x = maxScale;
        BorderImage.gameObject.transform.localScale = targeScale;

        Vector3 checkTargeScale;
        do
        {
            targeScale = BorderImage.gameObject.transform.localScale;
            targeScale.x -= Time.deltaTime * Speed;
            // Only the lower bound matters here, since the scale stops at 0 and the loop then
            // exits.
            targeScale.x = Mathf.Clamp(targeScale.x, 0f, float.PositiveInfinity);
            BorderImage.gameObject.transform.localScale = targeScale;
            yield return null;

            checkTargeScale = BorderImage.gameObject.transform.localScale;
        } while (checkTargeScale.x > 0f);

        isProcessing = false;
    }
}
