/*
 * Holds hand-placed point, circle, line and rectangle shapes for one object, tests them pairwise
 * against another collider's shapes, and draws them as editor gizmos. Every shape gets this
 * transform as its parent, in Awake at play time and on each gizmo draw in edit mode.
 * CheckCollision stops at the first pair that hits and records both shapes of that pair in this
 * object's hit lists. OnDrawGizmos then draws those shapes in red and clears the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class CalculationalCollider : MonoBehaviour
{
    [SerializeField]
    public List<Point> pointColliders = new List<Point>();
    [SerializeField]
    public List<Circle> circleColliders = new List<Circle>();
    [SerializeField]
    public List<Line> lineColliders = new List<Line>();
    [SerializeField]
    public List<Rectangle> rectangleColliders = new List<Rectangle>();

    /// <summary>
    /// Shapes found in a hit since the last gizmo draw; they can include the other collider's
    /// shapes and repeats, and they are cleared only in OnDrawGizmos.
    /// </summary>
    List<Point> pointHit = new List<Point>();
	List<Circle> circleHit = new List<Circle>();
	List<Line> lineHit = new List<Line>();
	List<Rectangle> rectangleHit = new List<Rectangle>();

    void Awake()
    {
        foreach (Rectangle current in rectangleColliders)
        {
			current.parent = transform;
        }
        foreach (Point current in pointColliders)
        {
			current.parent = transform;
        }
        foreach (Circle current in circleColliders)
        {
			current.parent = transform;
        }
        foreach (Line current in lineColliders)
        {
			current.parent = transform;
        }
    }

    /// <summary>
    /// This collider's shapes are tried in the order rectangles, points, circles, lines, each
    /// against all of the other's shapes in that same order, so the first hit found wins and later
    /// pairs are never tested. When no pair hits, the returned result is one that tested false.
    /// </summary>
    public CalculationalCollisionResult CheckCollision(CalculationalCollider other)
    {
        CalculationalCollisionResult result = new CalculationalCollisionResult(false);

        foreach (Rectangle current in rectangleColliders)
        {
            result = CheckOtherCollision(current, other);
            if (result)
            {
                // The other collider's shape was already added inside CheckOtherCollision, so one
                // hit adds two entries.
                rectangleHit.Add(current);
                return result;
            }
        }
        foreach (Point current in pointColliders)
        {
            result = CheckOtherCollision(current, other);
            if (result)
            {
                pointHit.Add(current);
                return result;
            }
        }
        foreach (Circle current in circleColliders)
        {
            result = CheckOtherCollision(current, other);
            if (result)
            {
                circleHit.Add(current);
                return result;
            }
        }
        foreach (Line current in lineColliders)
        {
            result = CheckOtherCollision(current, other);
            if (result)
            {
                lineHit.Add(current);
                return result;
            }
        }

        return result;
    }

    private CalculationalCollisionResult CheckOtherCollision(ICalculationalCollider mine, CalculationalCollider other)
    {
        CalculationalCollisionResult result = new CalculationalCollisionResult(false);

        foreach (Rectangle current in other.rectangleColliders)
        {
            result = mine.CollisionToRectangle(current);
            if (result)
            {
                // The other collider's shape goes into this object's list, so this object's gizmos
                // also show it in red.
                rectangleHit.Add(current);
                return result;
            }
        }
        foreach (Point current in other.pointColliders)
        {
            result = mine.CollisionToPoint(current);
            if (result)
            {
                pointHit.Add(current);
                return result;
            }
        }
        foreach (Circle current in other.circleColliders)
        {
            result = mine.CollisionToCircle(current);
            if (result)
            {
                circleHit.Add(current);
                return result;
            }
        }
        foreach (Line current in other.lineColliders)
        {
            result = mine.CollisionToLine(current);
            if (result)
            {
                lineHit.Add(current);
                return result;
            }
        }

        return result;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 0, 1);

        // Awake does not run in edit mode, so parents are assigned here before the shapes are
        // drawn.
        if (!Application.isPlaying)
        {
            foreach (Point current in pointColliders)
            {
				current.parent = transform;
            }
            foreach (Circle current in circleColliders)
            {
				current.parent = transform;
            }
            foreach (Line current in lineColliders)
            {
				current.parent = transform;
            }
            foreach (Rectangle current in rectangleColliders)
            {
				current.parent = transform;
            }
        }
        foreach (Point current in pointColliders)
        {
            DrawPoint(current);
        }
        foreach (Circle current in circleColliders)
        {
            DrawCircle(current);
        }
        foreach (Line current in lineColliders)
        {
            DrawLine(current);
        }
        foreach (Rectangle current in rectangleColliders)
        {
            DrawRectangle(current);
        }

        if (Application.isPlaying)
        {
            // Shapes hit since the last draw are redrawn in red over the blue outlines, then
            // forgotten.
            Gizmos.color = new Color(1, 0, 0);
            foreach (Point current in pointHit)
            {
                DrawPoint(current);
            }
            foreach (Circle current in circleHit)
            {
                DrawCircle(current);
            }
            foreach (Line current in lineHit)
            {
                DrawLine(current);
            }
            foreach (Rectangle current in rectangleHit)
            {
                DrawRectangle(current);
            }

            pointHit.Clear();
            circleHit.Clear();
            lineHit.Clear();
            rectangleHit.Clear();
        }
    }

    private void DrawPoint(Point current)
    {
		// A point has no size, so it is shown as a filled and outlined sphere of fixed radius 0.5.
		Gizmos.DrawSphere(current.colliderPosition, 0.5f);
		Gizmos.DrawWireSphere(current.colliderPosition, 0.5f);
    }

	private void DrawCircle(Circle current)
	{
		Gizmos.DrawWireSphere(current.colliderPosition, current.r);
	}

	private void DrawLine(Line current)
	{
		Gizmos.DrawLine(current.colliderStartPosition, current.colliderEndPosition);
	}

	private void DrawRectangle(Rectangle current)
	{
		// Edges run top left, top right, bottom right, bottom left and back, closing the outline.
		Gizmos.DrawLine(current.topLeft, current.topRight);
		Gizmos.DrawLine(current.topRight, current.bottomRight);
		Gizmos.DrawLine(current.bottomRight, current.bottomLeft);
		Gizmos.DrawLine(current.bottomLeft, current.topLeft);
	}
}
