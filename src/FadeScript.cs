/*
 * Steps this object's material alpha by fadeAmount per frame while fadeIn or fadeOut is set, then
 * clears that flag. Both fades replace the colour with white at the current alpha and snap to
 * fully opaque or fully clear at the end.
 */
using UnityEngine;

public class FadeScript : MonoBehaviour {

    [SerializeField]
    private float fadeAmount;

    public bool fadeIn;
    public bool fadeOut;
    private float alphaLevel = 1.0f;


    // Update is called once per frame
    void Update()
    {
        if (fadeIn == true)
        {
            FadeIn();
        }
        if(fadeOut == true)
        {
            // With fadeAmount 0.1 from alpha 1.0, alpha falls 0.9, 0.8 and so on until it is 0.1
            // or below; then alpha 0 is shown.
            if (alphaLevel > 0.1f)
            {
                alphaLevel -= fadeAmount;
                GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alphaLevel);
            }

            else if(alphaLevel <= 0.1f)
            {
                GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                fadeOut = false;
            }
        }

    }
    public void FadeIn()
    {
        if (alphaLevel < 0.9f)
        {
            alphaLevel += fadeAmount;
            GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alphaLevel);
        }

        else if(alphaLevel >= 0.9f)
        {
            // Only the shown colour snaps to 1; alphaLevel keeps its last value.
            GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            fadeIn = false;
        }

    }
    public void FadeOut()
    {
        if (alphaLevel > 0.1f)
        {
            alphaLevel -= fadeAmount;
            GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alphaLevel);
        }

        else if(alphaLevel <= 0.1f)
        {
            GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            fadeOut = false;
        }
    }
}
