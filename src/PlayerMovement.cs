using UnityEngine;

/// <summary>
/// Walks the player from the movement axes along its own facing, at speed, through its
/// CharacterController, so a disabled controller freezes the player.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float speed = 3f;
    CharacterController controller;

    void Start()
    {
        controller = gameObject.GetComponent<CharacterController>();
    }

    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        Vector3 move = transform.right * x + transform.forward * z;
        controller.Move(move * speed * Time.deltaTime);
    }
}
