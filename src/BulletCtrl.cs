/*
 * Moves a bullet along dir in world space each frame; touching an object named "monster" hides the
 * bullet and reports a victory.
 */
using UnityEngine;

public class BulletCtrl : MonoBehaviour
{
    public float speed = 3f;
    public Vector3 dir;
    public void Init(Vector3 dir)
    {
        this.dir = dir;
    }
    // Update is called once per frame
    void Update()
    {
        // Speed is not normalized, so the length of dir also scales how fast the bullet moves.
        transform.Translate(dir * Time.deltaTime * speed, Space.World);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "monster")
        {
            gameObject.SetActive(false);
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
    }
}
