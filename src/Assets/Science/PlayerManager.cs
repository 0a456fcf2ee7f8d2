/*
 * Moves the player from the keyboard axes every frame and plays the walk or idle animation.
 * Touching a tagged trigger opens the matching GameManager screen just once: the door opens BG1,
 * and the A to D markers open their lettered screens and are destroyed.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public Animation anim;
    public Rigidbody rigBody;
    /// <summary>
    /// Each flag starts true and is cleared by its first matching trigger, so entering the same
    /// trigger again never reopens its screen.
    /// </summary>
    private bool Door = true;
    private bool A = true;
    private bool B = true;
    private bool C = true;
    private bool D = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        PlayerMove();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Depends on GameManager._instance having been set in its Start before any collision.
        if(other.gameObject.tag == "Door" && Door)
        {
            GameManager._instance.BG1.SetActive(true);
            Door = false;
        }
        if(other.gameObject.tag == "A" && A)
        {
            GameManager._instance.BGA.SetActive(true);
            // The marker object is removed, while the door object stays and relies on its flag
            // alone.
            Destroy(other.gameObject);
            A = false;
        }
        if(other.gameObject.tag == "B" && B)
        {
            GameManager._instance.BGB.SetActive(true);
            Destroy(other.gameObject);
            B = false;
        }
        if(other.gameObject.tag == "C" && C)
        {
            GameManager._instance.BGC.SetActive(true);
            Destroy(other.gameObject);
            C = false;
        }
        if(other.gameObject.tag == "D" && D)
        {
            GameManager._instance.BGD.SetActive(true);
            Destroy(other.gameObject);
            D = false;
        }
    }

    //转向
    private void Rotating(float horizontal, float vertical)
    {
        //创建转动物体
        Vector3 targetDirection = new Vector3(horizontal, 0, vertical);
        //创建物体的转向向量
        Quaternion targetRotation = Quaternion.LookRotation(targetDirection, Vector3.up);
        //创建物体的转动情况
        Quaternion newRotation = Quaternion.Lerp(rigBody.rotation, targetRotation, 2 * Time.deltaTime);
        //转向物体
        rigBody.MoveRotation(newRotation);
    }

    //控制人物的移动（并控制动画状态）
    private void PlayerMove()
    {
        // GetAxis gives smoothed values from -1 to 1. These drive the animation choice, movement
        // in local space at 5 units per second at full axis, and a turn of 2 degrees per frame
        // about the vertical axis in the direction of h.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        if(h!=0 || v!= 0)
        {
            anim.Play("walk1");
        }
        else
        {
            anim.Play("idle1");
        }
        //控制人物进行移动
        transform.Translate(new Vector3(h * Time.deltaTime * 5, 0, v * Time.deltaTime * 5));
        //人物的使劲转向
        transform.Rotate(new Vector3(0, h, 0), 2);
    }
}
