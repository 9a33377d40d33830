/*
 * Drives an Animator from player input while canMove is set. Greeting and dance states are toggled
 * by button handlers, and turning one on clears the other.
 */
using UnityEngine;

public class BBSinglePlayerCharacterController : MonoBehaviour
{
    protected Animator animator;
    public float DirectionDampTime = .25f;
    public bool ApplyGravity = true;
    private float m_SpeedModifier;
    public bool canMove;


    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();

        // Layer 1 is given full weight only when it exists, and the Fire2 greeting below checks
        // for the same layer.
        if (animator.layerCount >= 2)
            animator.SetLayerWeight(1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (animator && canMove)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Jump is requested only while the Run state is playing and Fire1 is held. In any
            // other state it is reset.
            if (stateInfo.IsName("Base Layer.Run"))
            {
                if (Input.GetButton("Fire1"))
                    animator.SetBool("Jump", true);

        }
            else
            {
                animator.SetBool("Jump", false);
            }

            if (Input.GetButtonDown("Fire2") && animator.layerCount >= 2)
            {
                animator.SetBool("Hi", !animator.GetBool("Hi"));
            }

            float h = Input.GetAxis("Horizontal");
            float v = Input.GetAxis("Vertical");
            // Backward input is clamped to zero, so it adds no speed.
            if (v < 0)
                v = 0;
            // Speed is the squared input length. For example, h 0.5 and v 1 give 1.25.
            animator.SetFloat("Speed", h * h + v * v);
            animator.SetFloat("Direction", h, DirectionDampTime, Time.deltaTime);

        }
    }

    void gotHelloButton()
    {
        animator.SetBool("dance", false);
        animator.SetBool("Hi", !animator.GetBool("Hi"));
    }

    void gotDance()
    {
        animator.SetBool("Hi", false);
        animator.SetBool("dance", !animator.GetBool("dance"));
    }
}
