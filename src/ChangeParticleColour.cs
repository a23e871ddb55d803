/*
 * Lets other code recolor a particle system by setting its start color to a two-key gradient.
 */
using UnityEngine.UI;
using UnityEngine;

public class ChangeParticleColour : MonoBehaviour
{
    private ParticleSystem.MainModule mains;

    // Start is called before the first frame update
    private void Start()
    {
        // MainModule is a struct that refers to the system, so later writes through mains reach
        // it. setColors therefore needs Start to have run first.
        mains = GetComponent<ParticleSystem>().main;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void setColors(Color c1, Color c2, float alpha)
    {
        Gradient grad = new Gradient();
        GradientColorKey[] colourKey = new GradientColorKey[2];
        colourKey[0].color = c1;
        colourKey[1].color = c2;
        colourKey[0].time = 0.0f;
        colourKey[1].time = 1f;
        GradientAlphaKey[] alphaKey = new GradientAlphaKey[2];
        // Alpha falls from 1 at the start to the given alpha at the halfway point and holds after
        // that. Color blends from c1 to c2 across the whole range.
        alphaKey[0].alpha = 1.0f;
        alphaKey[0].time = 0f;
        alphaKey[1].alpha = alpha;
        alphaKey[1].time = 0.5f;
        grad.SetKeys(colourKey, alphaKey);
        mains.startColor = new ParticleSystem.MinMaxGradient(grad);
    }
}
