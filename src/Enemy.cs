/*
 * Moves an enemy along a path of waypoints taken from the children of the "WaypointsContainer"
 * object, stepping toward the current one each frame. When it passes the last waypoint, it damages
 * the Target component on the "Target" object and destroys itself. TakeDamage lowers its health;
 * at zero it credits 50 money to GameManager and is destroyed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 2f;
    public int health = 10;
    public int damage = 1;

    private int currentWaypointIndex = 0;
    public GameObject target;


    void Start()
    {
        target = GameObject.Find("Target");
        GameObject waypointsContainer = GameObject.Find("WaypointsContainer");
        if (waypointsContainer != null)
        {
            // The path order is the children's order in the hierarchy.
            int waypointCount = waypointsContainer.transform.childCount;
            waypoints = new Transform[waypointCount];
            for (int i = 0; i < waypointCount; i++)
            {
                waypoints[i] = waypointsContainer.transform.GetChild(i);
            }
        }
        // Also steps once here, so the enemy moves on its first frame too.
        MoveToWaypoint();
    }

    void MoveToWaypoint()
    {
        if (currentWaypointIndex < waypoints.Length)
        {
            Vector2 direction = (waypoints[currentWaypointIndex].position - transform.position).normalized;
            transform.Translate(direction * speed * Time.deltaTime);

            // A waypoint counts as reached within 0.1 units; at speed 2 and 60 fps a step is about
            // 0.033, so it cannot jump over that window.
            if (Vector2.Distance(transform.position, waypoints[currentWaypointIndex].position) < 0.1f)
            {
                currentWaypointIndex++;
            }
        }
        else
        {
            // The index is past the last waypoint, so the path is finished.
            DealDamageToTarget();
            Destroy(gameObject);
        }
    }

    void Update()
    {
        MoveToWaypoint();
    }

    public void TakeDamage(int damageAmount)
    {
        // A second hit in the same frame, before Destroy takes effect, must not pay again.
        if (health <= 0)
        {
            return;
        }
        health -= damageAmount;
        if (health <= 0)
        {
            // Kill reward, paid only on the hit that brings health from positive to zero or below.
            GameObject.Find("GameManager").GetComponent<GameManager>().TakeMoney(50);
            Destroy(gameObject);

        }
    }

    private void DealDamageToTarget()
    {
        target.GetComponent<Target>().TakeDamage(damage);
    }
}
