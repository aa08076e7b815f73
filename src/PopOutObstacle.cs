/*
 * Plays its mesh's animation once, when the game is active and the player lines up with the
 * obstacle and comes within range.
 */
using UnityEngine;

public class PopOutObstacle : MonoBehaviour
{
    public GameObject Mesh;

    Transform thisTransform;

    public float startMoveSquaredDistance;

    bool moving;

    // Start is called before the first frame update
    void Start()
    {
        thisTransform = transform;
        moving = false;
    }

    void OnEnable()
    {
        // Clearing the flag on enable lets a re-enabled obstacle animate again.
        moving = false;
    }
        // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.gameActive && !moving)
        {
            // An absolute dot product above 0.99 accepts facing the same or the opposite way
            // within about 8 degrees; the squared distance avoids a square root, so a threshold of
            // 400 means 20 units.
            if(Mathf.Abs(Vector3.Dot(thisTransform.forward, PlayerController.instance.transform.forward)) > 0.99f && 
                Vector3.SqrMagnitude(thisTransform.position - PlayerController.instance.transform.position) < startMoveSquaredDistance)
            {
                moving = true;
                Mesh.GetComponent<Animation>().Play();
            }
        }
    }
}
