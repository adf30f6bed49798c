/*
 * Each frame, shifts a 2D light's intensity by 0.1 per second: down while it is 1 or more, and up
 * while it is 0.5 or less.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Experimental.Rendering.Universal;

public class Control_Intensity : MonoBehaviour
{
    public UnityEngine.Experimental.Rendering.Universal.Light2D controlLight;
    void Start()
    {

    }
    void Update()
    {
        Control();
    }
    void Control()
    {
        if (controlLight.intensity >= 1)
        {
            controlLight.intensity -= 0.1f * Time.deltaTime;
        }
        // A value strictly between 0.5 and 1 matches neither check, so once the intensity enters
        // that band it stops changing.
        if (controlLight.intensity <= 0.5f)
        {
            controlLight.intensity += 0.1f * Time.deltaTime;
        }
    }
}
