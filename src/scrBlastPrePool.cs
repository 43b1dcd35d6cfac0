/*
 * A short-lived blast effect: on start it reads the current chain colour from SG, tints its
 * particle system to match and, when instantiated is set, plays its sound and flickers the scene
 * fog in a matching colour. Start runs everything, and Flash switches the global RenderSettings
 * fog on and off.
 */
using System.Collections;
using UnityEngine;

public class scrBlastPrePool : MonoBehaviour
{

    public SG.Colors myColor;

    public bool instantiated = true;
    void Start()
    {
        // Removal is scheduled first, 1.5 s out, which leaves plenty of time for the 0.25 s fog
        // flicker.
        Destroy(gameObject, 1.5f);
        if (instantiated)
        {
            GetComponent<AudioSource>().Play();
        }
        myColor = SG.chainColorCurrent;
        // Setting startColor on this main-module value still changes the particle system.
        var psmain = GetComponent<ParticleSystem>().main;
        // Any colour not listed here leaves the particle colour and fog unchanged.
        switch (myColor)
        {
            case SG.Colors.Red:
                psmain.startColor = (Color)new Color32(255, 38, 00, 255);
                StartCoroutine(Flash(new Color32(255, 0, 00, 0)));
                break;
            case SG.Colors.Blue:
                psmain.startColor = (Color)new Color32(00, 74, 255, 255);
                StartCoroutine(Flash(new Color32(00, 255, 255, 0)));
                break;
            case SG.Colors.Green:
                psmain.startColor = (Color)new Color32(8, 188, 00, 255);
                StartCoroutine(Flash(new Color32(00, 255, 00, 0)));
                break;
            case SG.Colors.Yellow:
                psmain.startColor = (Color)new Color32(255, 209, 00, 255);
                StartCoroutine(Flash(new Color32(255, 255, 00, 0)));
                break;
            case SG.Colors.Blank:
                psmain.startColor = (Color)new Color32(255, 255, 255, 255);
                StartCoroutine(Flash(new Color32(255, 255, 255, 0)));
                break;
        }
    }
    IEnumerator Flash(Color32 col)
    {
        if (instantiated)
        {
            // Fog goes on three times and there are five waits of 0.05 s, so the flicker lasts
            // 0.25 s and ends with fog off.
            float wait = 0.05f;
            RenderSettings.fogColor = col;
            RenderSettings.fog = true;

            yield return new WaitForSeconds(wait);

            RenderSettings.fog = false;

            yield return new WaitForSeconds(wait);

            RenderSettings.fog = true;

            yield return new WaitForSeconds(wait);

            RenderSettings.fog = false;

            yield return new WaitForSeconds(wait);

            RenderSettings.fog = true;

            yield return new WaitForSeconds(wait);

            RenderSettings.fog = false;
        }
        yield return null;
    }
}
