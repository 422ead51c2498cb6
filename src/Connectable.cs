/*
 * Joins colliding objects that carry connectedTag to this body and releases them on request. When
 * nothing is joined, a touch plays connectedFX, adds a CharacterJoint to the other object pointing
 * at this Rigidbody, and freezes that object's rotation. Detach sets a flag on GameManager, and
 * Update destroys the joint.
 */
using UnityEngine;

public class Connectable : MonoBehaviour {
    public string connectedTag;
    [HideInInspector]
    public GameObject currentConnected;
    public AudioSource connectedFX;
    bool isConnect = false;
    bool isButtonPressed = false;
    bool isNotAdd = false;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (isConnect) {
            // The flag lives on the GameManager singleton, so the first connected instance to run
            // Update clears it, and one request releases one piece.
            if (GameManager.Instance.isButtonPressed) {
                Destroy(currentConnected.GetComponent<CharacterJoint>());
                // The frozen rotation set on connect is not undone here.
                isConnect = false;
                GameManager.Instance.isButtonPressed = false;

            }

        }
    }
    void OnCollisionEnter(Collision col) {
        // A second tagged object touching while connected is ignored.
        if (col.gameObject.tag == connectedTag) {
            if (!isConnect) {
                connectedFX.Play();
                col.gameObject.AddComponent<CharacterJoint>();
                col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                col.gameObject.GetComponent<CharacterJoint>().connectedBody = gameObject.GetComponent<Rigidbody>();
                currentConnected = col.gameObject;
                isConnect = true;
                // A request raised while nothing was connected does not release the new piece.
                GameManager.Instance.isButtonPressed = false;
            }
        }
    }

    public void Detach() {
        GameManager.Instance.isButtonPressed = true;
    }
}
