using UnityEngine;
using Assets.Scripts.GDK;

/// <summary>
/// Block that sends a solid ball upward on contact. It is destroyed on the first shot start after it
/// was touched.
/// </summary>
public class Fangshe : gdk_base_UI
{

    public TiggerBox trigger;
    private bool isTrigger;
    private bool isRecive;

    public override void OnLoad()
    {

        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }

    public void OnRestart()
    {
        trigger.isTrigger = false;
        isRecive = false;
    }

    void OnShotStart()
    {
        OnShoot();
    }

    public void OnShoot()
    {
        // isRecive keeps a repeated shot event from destroying the block twice before Destroy takes
        // effect.
        if(trigger.isTrigger && !isRecive){
            isRecive = true;
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        // Any entering collider marks the block as touched, even one without a Rigidbody2D.
        trigger.isTrigger = true;
        Rigidbody2D rd = other.GetComponent<Rigidbody2D>();
        if(rd == null)
            return;
        // Only bodies with a non-trigger circle collider are redirected.
        if(!other.GetComponent<CircleCollider2D>().isTrigger){
            Vector2 v = rd.velocity;
            Vector2 v1 = new Vector2(0, 1);
            // The int Range excludes 3, so the result is 0, 1 or 2. The diagonals (±1,1) have
            // length about 1.41, giving about 1414 against 1000 straight up.
            switch(Random.Range(0,3))
            {
                case 0:
                v1 = new Vector2(0, 1);
                break;
                case 1:
                v1 = new Vector2(1, 1);
                break;
                case 2:
                v1 = new Vector2(-1, 1);
                break;
                default:
                break;
            }
            v = v1 * 1000;
            if(v!=Vector2.zero)
                rd.velocity=v;
        }
        
    }
}
