/*
 * Each frame, finds colliders tagged "Enemy" within attackRange and fires a TowerProjectile at
 * one, no more than once per attackInterval seconds.
 */
using UnityEngine;

public class FightTower : MonoBehaviour
{
    public float attackRange = 5f;
    public float attackInterval = 1f;
    public GameObject projectilePrefab;

    private float lastAttackTime;

    void Update()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, attackRange);

        foreach (Collider2D collider in colliders)
        {
            // lastAttackTime changes inside the loop, so other enemies fail the check in the same
            // frame. With an interval of 1 and a shot at 3.0, the next shot comes at 4.0 or later.
            if (collider.CompareTag("Enemy") && Time.time - lastAttackTime >= attackInterval)
            {
                Shoot(collider.transform);
                lastAttackTime = Time.time;
            }
        }
    }

    void Shoot(Transform target)
    {
        GameObject projectile = Instantiate(projectilePrefab, transform.position, Quaternion.identity);
        TowerProjectile projectileScript = projectile.GetComponent<TowerProjectile>();
        projectileScript.SetTarget(target);
    }

    /// <summary>
    /// Shows the attack range in the editor while the tower is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }
}
