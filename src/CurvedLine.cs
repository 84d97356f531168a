/*
 * Holds local-space points and rounds the corners of a polyline. Each interior point is replaced
 * by two points offset along its neighbouring segments, and with two iterations the pass runs
 * again at a third of the size.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurvedLine : MonoBehaviour
{
    public Vector3[] points;

    public float radiusCorner = 1;

    public void Reset()
    {
        points = new Vector3[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0), new Vector3(4, 0, 0) };


    }



    public Vector3 GetPoint(int index)
    {
        return transform.TransformPoint(points[index]);
    }


    public static Vector3[] GetRadiusPoints(Vector3[] points, int index, float radiusSize)
    {

        Vector3[] retrn = new Vector3[2];

        // The index must be interior, because both index - 1 and index + 1 are read.
        var fromPrev = points[index - 1] - points[index];
        fromPrev = HelperMonkey.ClampMagnitude(fromPrev, radiusSize);
        fromPrev += points[index];
        retrn[0] = fromPrev;

        var toNext = points[index + 1] - points[index];
        toNext = HelperMonkey.ClampMagnitude(toNext, radiusSize);
        toNext += points[index];
        retrn[1] = toNext;

        return retrn;

    }


    public static Vector3[] RadiusCorners(Vector3[] src, int iterations, float size)
    {
        List<Vector3> subDividedPoints = new List<Vector3>();

        for (int i = 0; i < src.Length; i++)
        {

            // Endpoints are kept and each interior point becomes two, so n points give 2n - 2:
            // four points give six, and a second pass gives ten.
            if (i == 0 || i == src.Length - 1)
            {
                subDividedPoints.Add(src[i]);
            }
            else
            {
                var ex = GetRadiusPoints(src, i, size);
                subDividedPoints.Add(ex[0]);
                subDividedPoints.Add(ex[1]);
            }

        }

        if (iterations == 2)
        {
            // Only exactly 2 triggers the second pass; any other iterations value gives a single
            // pass.
            return RadiusCorners(subDividedPoints.ToArray(), 1, size * 0.333f);
        }


        return subDividedPoints.ToArray();
    }




}
