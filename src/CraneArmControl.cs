/*
 * Drives a crane from four press-and-hold controls. Each pointer down/up pair sets or clears a
 * direction flag and toggles the small-arm sound, and FixedUpdate reads the flags every physics
 * step to turn the body or move the hook. Both directions of a pair may be held at once, and they
 * then cancel out. The big-arm sound is switched on its own and ignores the flags.
 */
using UnityEngine; 
using UnityEngine.EventSystems;

public class CraneArmControl : MonoBehaviour {

    /// <summary>
    /// Set on pointer down, cleared on pointer up, and read by FixedUpdate and CraneSoundOff.
    /// </summary>
    private bool scrollPressedleft;
    private bool scrollPressedright;
    private bool scrollPressedZF;
    private bool scrollPressedZB;


    public void OnPointerUpLeft()
    {
        scrollPressedleft = false;
        CraneSoundOff();
    }
    public void OnPointerDownLeft()
    {
        scrollPressedleft = true;

        CraneSoundOn();
    }

    public void OnPointerUpRight()
    {
        scrollPressedright = false;
        CraneSoundOff();
    }
    public void OnPointerDownRight()
    {
        scrollPressedright = true;

        CraneSoundOn();
    }

    public void OnPointerUpZForward()
    {
        scrollPressedZF = false;
        CraneSoundOff();
    }
    public void OnPointerDownZForward()
    {
        scrollPressedZF = true;

        CraneSoundOn();
    }

    public void OnPointerUpZBack()
    {
        scrollPressedZB = false;
        CraneSoundOff();
    }
    public void OnPointerDownZBack()
    {
        scrollPressedZB = true;

        CraneSoundOn();
    }

    public void CraneSoundOn()
    {
        smallArmCraneSound.GetComponent<AudioSource>().enabled = true;
    }
    public void CraneSoundOff()
    {
        // The sound stays on while another direction is still held.
        smallArmCraneSound.GetComponent<AudioSource>().enabled = scrollPressedleft || scrollPressedright || scrollPressedZF || scrollPressedZB;
    }



    public void BigArmCraneSoundOn()
    {
        bigArmCraneSound.GetComponent<AudioSource>().enabled = true;
    }
    public void BigArmCraneSoundOff()
    {
        bigArmCraneSound.GetComponent<AudioSource>().enabled = false;
    }

    public Transform body;
    public Transform hook;
    float Z;

    public GameObject smallArmCraneSound, bigArmCraneSound;

    void FixedUpdate () {


        if (scrollPressedleft)
        {
            // The turn is a fixed 0.4 degrees per physics step, not scaled by time: at the default
            // 0.02 s step that is 20 degrees per second.
            body.localEulerAngles += new Vector3(0, -.4f, 0);
            
        }
        if (scrollPressedright)
        {
            body.localEulerAngles += new Vector3(0, .4f, 0);
        }

        if (scrollPressedZF)
        {
            // The bound is checked before the move, so the hook can pass 95 by one step, which is
            // 0.06 at 3 units per second and a 0.02 s step.
            if (hook.transform.localPosition.z < 95)
            {
                // Translate moves along the hook's own z axis, while the bound reads its z in
                // parent space.
                hook.transform.Translate(0, 0, Time.deltaTime * 3);
            }
        }
        if (scrollPressedZB)
        {
            // Same one-step overshoot applies below the lower bound of 5.
            if (hook.transform.localPosition.z > 5)
            {
                hook.transform.Translate(0, 0, Time.deltaTime * -3);
            }
        }

    }
}
