/*
 * Fades the material's alpha from 0 to 1, holds it, then fades back to 0 and destroys the object.
 * BeginFadingInSeconds sets when the fade-in begins, and Start makes the picture invisible first.
 */
using UnityEngine;

public class PictureFade : MonoBehaviour {

    private Material material;
    private bool fadein,fadeout;
    public float fadeintime;
    public float stayfadedintime;
    public float fadeouttime;
    private float starttime;

    // Use this for initialization
    void Start()
    {
        material = gameObject.renderer.material;
        material.color = new Color(material.color.r, material.color.g, material.color.b, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (fadein)
        {
            //Increase color alpha until 1
            Color col = new Color(material.color.r, material.color.g, material.color.b, ((Time.time - starttime) / fadeintime));
            material.color = col;

            // Fade-out begins only after the fade-in time plus the hold time.
            if (starttime + fadeintime + stayfadedintime < Time.time)
            {
                fadein = false;
                fadeout = true;
            }

        }
        else if (fadeout)
        {
            //Decrease color alpha until 0
            Color col = new Color(material.color.r, material.color.g, material.color.b, 1 - ((Time.time - (starttime + fadeintime + stayfadedintime)) / fadeouttime));
            material.color = col;
            if (starttime + fadeintime + stayfadedintime + fadeouttime < Time.time)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Setting fadein with a future starttime makes the delay play out inside Update's fade-in
    /// branch.
    /// </summary>
    public void BeginFadingInSeconds(float seconds)
    {

        starttime = Time.time + seconds;
        fadein = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "pictureframe.png");
    }
}
