using UnityEngine;


public class DontDestroy : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The first copy flags itself in GameManager and survives scene loads. Every later copy
        // destroys itself.
        if (!GameManager.Instance.forever)
        {
            GameManager.Instance.forever = true;
            DontDestroyOnLoad(gameObject);
        }

        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
