using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetachHomeCheck : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Only contacts with objects tagged "Connect" count. The result depends on this object's scene
    /// name, so renaming it in the scene changes what a touch does.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {


        if (col.gameObject.tag == "Connect")
        {


            if (gameObject.name == "finish point")
            {
                // Once Objectives is zero the result is under way; a bounce starts no second one.
                if (GameManager.Instance.Objectives == 0)
                {
                    return;
                }

                // Releases the carried house. Zeroing Objectives then lets LevelCheck treat the
                // level as complete, unless it is already lost.
                FindObjectOfType<Connectable>().Detach();

                GameManager.Instance.Objectives = 0;
                GameManager.Instance.LevelCheck();
            }
            else if (gameObject.name == "Terrain")
            {

            }
            else
            {

                // Any other surface fades the screen out, hides the touching object after 1.5 s
                // while it is covered, then fades back.
                GameManager.Instance.isButtonPressed = true;
                Fader.Instance.FadeIn(1.0f);
                StartCoroutine(FadeOutAfterWait(col.gameObject));
            }
        }
    }

    IEnumerator FadeOutAfterWait(GameObject obj)
    {
        yield return new WaitForSeconds(1.5f);
        obj.SetActive(false);
        Fader.Instance.FadeOut(1.0f);

    }

}
