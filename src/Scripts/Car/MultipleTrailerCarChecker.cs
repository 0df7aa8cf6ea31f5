/*
 * Polls the TrailerCarCheckers and calls game over with NoCarsAttached when no checker reports
 * attached cars on two checks one second apart. Each failed pass waits updateRate, then starts
 * CheckCars again. After game over, WaitForRewind polls until the state returns to GameInProgress,
 * then restarts the checks.
 */
using UnityEngine;
using System.Collections;

public class MultipleTrailerCarChecker : MonoBehaviour
{
    public TrailerCarChecker[] carCheckers;
    /// <summary>
    /// Wait before each of the two checks in a pass. The first check comes at 1 s and the
    /// confirming check at 2 s.
    /// </summary>
    private float secondsToFail = 1f;
    private float updateRate = 1f;

    void Start()
    {
        StartCoroutine(CheckCars());
    }

    /// <summary>
    /// Each pass starts a new coroutine instead of looping, so only one chain of checks is active
    /// at a time.
    /// </summary>
    IEnumerator CheckCars()
    {
        yield return new WaitForSeconds(secondsToFail);
        if (AreCarsAttached())
        {
            yield return new WaitForSeconds(secondsToFail);
            if (AreCarsAttached())
            {
                NoCarsLeft();
                
            }
            else
            {
                StartCoroutine(RestartCoroutine());
            }
        }
        else
        {
            StartCoroutine(RestartCoroutine());
        }
    }

    /// <summary>
    /// Returns true only when no checker reports attached cars. With an empty carCheckers array it
    /// returns true, so game over follows after 2 s.
    /// </summary>
    bool AreCarsAttached()
    {
        bool areCarsAttached = true;
        foreach (TrailerCarChecker checker in carCheckers)
        {
            if (checker.HasAttachedCars())
            {
                areCarsAttached = false;
            }
        }  
        return areCarsAttached;
    }

    void NoCarsLeft()
    {
        GameManager.instance.GameOver(GameManager.GameOverType.NoCarsAttached);
        StartCoroutine(WaitForRewind());
    }

    IEnumerator RestartCoroutine()
    {
        yield return new WaitForSeconds(updateRate);
        StartCoroutine(CheckCars());
    }

    /// <summary>
    /// Polls once per updateRate until play resumes.
    /// </summary>
    private IEnumerator WaitForRewind()
    {
        while (GameManager.instance.state.currentState != GameManager.GameState.GameInProgress)
        {
            yield return new WaitForSeconds(updateRate);
        }
        StartCoroutine(CheckCars());
    }
}
