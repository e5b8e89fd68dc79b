/*
 * Each frame raises a progress value by 0.1, starting from zero, and passes it to the material's
 * _Progress shader property.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour 
{
    float ProgressBarValue;
	void Start()
    {
        ProgressBarValue = 0;
    }
	void Update()
    {
        if(ProgressBarValue<0)
        {
            ProgressBarValue = 0 ;
        }
        else
        {
            ProgressBarValue  += 0.1f;

            renderer.material.SetFloat("_Progress", ProgressBarValue);

        }

    }
}
