using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float moveSpeed; // The speed the enemy moves at
    /// <summary>
    /// Starts at 1, so the enemy heads for the second waypoint first; waypoints needs at least two
    /// entries.
    /// </summary>
    public int nextWaypoint = 1;
    public GameObject[] waypoints; // The waypoints the enemy will traverse

    public float distanceToWaypoint;
    /// <summary>
    /// Must be above zero, because a waypoint reached exactly gives distance 0, and 0 &lt; 0 never
    /// triggers a turn.
    /// </summary>
    public float minDistanceToWaypoint;

    // Update is called once per frame
    private void Update()
    {
        // Move the enemy each frame 
        Move();
    }

    // Moves the enemy towards the next waypoint
    private void Move()
    {
        // Determine the distance from the next waypoint
        distanceToWaypoint = Vector2.Distance(transform.position, waypoints[nextWaypoint].transform.position);

        // Step towards the next waypoint
        transform.position = Vector2.MoveTowards(transform.position, waypoints[nextWaypoint].transform.position, moveSpeed * Time.deltaTime);

        // Check if within distance to waypoint
        if (distanceToWaypoint < minDistanceToWaypoint)
        {
            // When arrived, change direction and then update which waypoint we should move towards next
            TakeTurn();
        }
    }

    // Handle rotation and determining the next waypoint, turn the enemy around...
    private void TakeTurn()
    {
        // Adjust the rotation so model is facing the next waypoint
        Vector3 theRotation = transform.eulerAngles;
        // Adds the waypoint's own z rotation to the enemy's, so each waypoint's angle sets the
        // turn on arrival, e.g. 180 flips it around.
        theRotation.z += waypoints[nextWaypoint].transform.eulerAngles.z;
        transform.eulerAngles = theRotation;

        // Update the next waypoint
        ChooseNextWaypoint();
    }

    /// <summary>
    /// Wraps back to 0 after the last index, so the patrol loops.
    /// </summary>
    private void ChooseNextWaypoint()
    {
        // Update the next waypoint
        nextWaypoint++;

        // Check to make sure the next waypoint exists
        if (nextWaypoint == waypoints.Length)
        {
            // Return to waypoint 0 if at the end of the array
            nextWaypoint = 0;
        }
    }

}
