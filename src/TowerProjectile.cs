/*
 * Flies toward the Transform given by SetTarget and calls Enemy.TakeDamage on it when within 0.1
 * units.
 */
using UnityEngine;

public class TowerProjectile : MonoBehaviour
{
    public float speed = 10f;
    public int damage = 1;
    private Transform target;

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    void Update()
    {
        if (target != null)
        {
            Vector2 direction = (target.position - transform.position).normalized;
            transform.Translate(direction * speed * Time.deltaTime);

            if (Vector2.Distance(transform.position, target.position) < 0.1f)
            {
                // The projectile then destroys itself, so each projectile hits once.
                target.GetComponent<Enemy>().TakeDamage(damage);
                Destroy(gameObject);
            }
        }
        else
        {
            // The target is gone, for example destroyed by another hit, so this projectile removes
            // itself.
            Destroy(gameObject);
        }
    }
}
