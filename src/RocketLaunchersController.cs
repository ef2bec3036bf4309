/*
 * Picks rocket divisions and fires them, either at random by mode or by a given index.
 * FireRandomlyRocketDivision turns a mode into a random division plus a random column, row, full
 * volley or single launcher. Any mode chooses one of those four with equal chance. The side doors
 * methods index the division list directly with the given numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class RocketLaunchersController : ShellGameObject
{
    public List<RocketControllerDivision> RocketDivisionList;
    public float FireDelay = 1.5f;
    public int MaxColumnCount = 6;
    public int MaxRowCount = 2;
    void Start()
    {
    }

    public void FireRandomlyRocketDivision(RandomDivisionRocketLaunchMode mode)
    {
        if(mode == RandomDivisionRocketLaunchMode.All)
        {
            RandomlyFireRocketDivisionAll();
        }
        else if( mode == RandomDivisionRocketLaunchMode.Col)
        {
            RandomlyFireRocketDivisionColumn();
        }
        else if (mode == RandomDivisionRocketLaunchMode.Row)
        {
            RandomlyFireRocketDivisionRow();
        }
        else if (mode == RandomDivisionRocketLaunchMode.Single)
        {
            RandomlyFireRocketDivisionSingle();
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so the result is 0 to 3 and the
            // default case is never reached.
            int index = UnityEngine.Random.Range(0, 4);
            switch (index)
            {
                case 0:
                    RandomlyFireRocketDivisionColumn();
                    break;
                case 1:
                    RandomlyFireRocketDivisionRow();
                    break;
                case 2:
                    RandomlyFireRocketDivisionAll();
                    break;
                case 3:
                    RandomlyFireRocketDivisionSingle();
                    break;
                default:
                    break;
            }
        }
    }
    public void RandomlyFireRocketDivisionAll()
    {
        int randomDivision = UnityEngine.Random.Range(0, RocketDivisionList.Count);

        RocketDivisionList[randomDivision].FireAll();
    }

    public void RandomlyFireRocketDivisionColumn()
    {
        int randomDivision = UnityEngine.Random.Range(0, RocketDivisionList.Count);
        // MaxColumnCount 6 gives columns 0 to 5, which is the half size of a 12-launcher division.
        int randomCol = UnityEngine.Random.Range(0, MaxColumnCount);

        RocketDivisionList[randomDivision].FireColumn(randomCol);
    }
    public void RandomlyFireRocketDivisionRow()
    {
        int randomDivision = UnityEngine.Random.Range(0, RocketDivisionList.Count);


        // MaxRowCount 2 yields 0 or 1, and FireRow treats 0 as the upper half and 1 as the lower.
        RocketDivisionList[randomDivision].FireRow(UnityEngine.Random.Range(0, MaxRowCount));
    }

    public void RandomlyFireRocketDivisionSingle()
    {
        int randomDivision = UnityEngine.Random.Range(0, RocketDivisionList.Count);

        RocketControllerDivision division = RocketDivisionList[randomDivision];

        // The index is drawn within the list's bounds, so FireIndividual's clamp is not needed
        // here.
        division.RocketLauncherList[UnityEngine.Random.Range(0, division.RocketLauncherList.Count)].LaunchRocket();
    }
    #region side doors logic

    public void FireRocketDivision(int divisionIndex)
    {
        // Fires every launcher in that division except one chosen at random.
        RocketDivisionList[divisionIndex].FireAll();
    }
    public void FireRocketDivisionRow(int divisionIndex, int rowCol)
    {
        RocketDivisionList[divisionIndex].FireRow(rowCol);
    }

    public void FireRocketDivisionColumn(int divisionIndex, int col)
    {
        RocketDivisionList[divisionIndex].FireColumn(col);
    }
    public void FireSingleRocketDivision(int divisionIndex, int index)
    {
        // The launcher index is clamped by FireIndividual; the division index is used as given.
        RocketDivisionList[divisionIndex].FireIndividual(index);
    }

    private int clampDivisionIndex(int v)
    {
        return Mathf.Clamp(v, 0, RocketDivisionList.Count);
    }
    #endregion


    public int GetRocketDivisionCount()
    {
        return RocketDivisionList.Count;
    }

}
