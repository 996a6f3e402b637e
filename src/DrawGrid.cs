/*
 * Draws a 100 by 100 line grid in the z = 0 plane in the editor. At start it also sets
 * ProjectileManager.canShootBullet to true.
 */
using UnityEngine;

public class DrawGrid : MonoBehaviour
{
    public float gridSize = 1.0f;
    public Color gridColor = new Color(1.0f, 0.0f, 0.0f, 0.5f);

    void Start()
    {
        ProjectileManager.canShootBullet = true;
    }

	void OnDrawGizmos()
    {
        float gridWidth = 100;
        float gridHeight = 100;
        // Lines start half a cell below 50 cells up. With gridSize 1, they run from y = 49.5 down
        // to -49.5, so cell centres fall on whole units.
        float startY = 50 * gridSize - gridSize * 0.5f;

        Gizmos.color = gridColor;       

        for (int i = 0; i < 100; i++)
        {
            Gizmos.DrawLine(new Vector3(-gridWidth, startY, 0), new Vector3(gridWidth, startY, 0));
            startY -= gridSize;
        }

        float startX = 50 * gridSize - gridSize * 0.5f;

        for (int i = 0; i < 100; i++)
        {
            Gizmos.DrawLine(new Vector3(startX, -gridHeight, 0), new Vector3(startX, gridHeight, 0));
            startX -= gridSize;
        }
    }
}
