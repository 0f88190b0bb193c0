/*
 * Blinks two lights between off and intensity 1.5, using Number as a two-state switch: in state 1
 * both lights are dark, and in state 2 both are lit. Each frame spent in a state starts another
 * 0.2-second coroutine that sets the other state, so the first coroutine to finish flips the
 * lights.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightsOn : MonoBehaviour
{
    public GameObject light1;
    public GameObject light2;

    public float Number = 1;
    // Use this for initialization
    void Start()
    {
        Number = 1;
        light1.GetComponent<Light>().intensity = 0;
            light2.GetComponent<Light>().intensity = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Number == 1)
        {
            light1.GetComponent<Light>().intensity = 0f;
            light2.GetComponent<Light>().intensity = 0f;
            StartCoroutine(waitforon());
        }
        if (Number == 2)
        {
            light1.GetComponent<Light>().intensity = 1.5f;
            light2.GetComponent<Light>().intensity = 1.5f;
            StartCoroutine(waitforoff());

        }
    }

    IEnumerator waitforon()
    {
        yield return new WaitForSeconds(0.2f);
        Number = 2;
    }

    IEnumerator waitforoff()
    {
        yield return new WaitForSeconds(0.2f);
        Number = 1;
    }
}
