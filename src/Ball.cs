/*
 * A mouse-aimed test ball. From button press to release it draws a red debug ray toward the
 * cursor, and on release it pushes its Rigidbody2D by the cursor offset times ForceSize.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private Rigidbody2D _rigidbody2D;
    public float ForceSize = 360F;
    public bool _startMove;

    // Use this for initialization
    void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            _startMove = true;
        }

        if (_startMove)
        {
            // The Vector3 difference keeps only x and y when it is stored in a Vector2, so camera
            // depth is dropped.
            Vector2 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            
            //计算出鼠标位置和小球位置的 方向。
            Debug.DrawRay(transform.position, dir, Color.red, 1);

        }

        if (Input.GetMouseButtonUp(0))
        {
            _startMove = false;


            // With the cursor 2 units to the right of the ball, the force is (2, 0) × 360 = (720,
            // 0).
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Debug.LogFormat("鼠标点击坐标:{0}", mousePos);
            Debug.LogFormat("当前坐标:{0}", transform.position);

            //计算出鼠标位置和小球位置的 方向。
            Vector2 dir = mousePos - transform.position;
            
            //计算出来的屏幕坐标和世界坐标之差乘以力的大小，便是小球将要运动的最终方向。
            Debug.Log(dir);
            //给小球一个力
            _rigidbody2D.AddForce(dir * ForceSize);
        }
    }

 
  
    void OnCollisionEnter2D(Collision2D col)
    {
    }
    void OnCollisionExit2D(Collision2D c)
    {
    }
    void OnCollisionStay2D(Collision2D c)
    {
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        Debug.Log("Trigger...");
    }
}
