/*
 * Moves a bullet upward at speed and hides it above y = 3.84. On touching an Enemy-named object,
 * it deals one point of damage and destroys itself.
 */
using UnityEngine;

namespace Level22
{
    public class BulletCtrl : MonoBehaviour
    {
        public float speed = 1f;
        void Update()
        {
            transform.Translate(Vector3.up * Time.deltaTime * speed);
            if (transform.position.y > 3.84f)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.name.Contains("Enemy"))
            {
                collision.gameObject.GetComponent<EnemyCtrl>().Demage();
                Destroy(gameObject);
            }
        }
    }
}
