using UnityEngine;
using System.Collections.Generic;

public static class Bezier
{

    /// <summary>
    /// Puts each axis on its own curve with key times 0, 1, 2 and so on, then samples between
    /// points about every segmentSize along the straight span.
    /// </summary>
    public static Vector3[] SmoothLine(Vector3[] inputPoints, float segmentSize)
    {
        //create the new lines
        //ig you could make the method that takes in 2 vectors so you wouldn't have to do this one
        //this creates a bunch of GC but for what it is doing i would be fine lul

        AnimationCurve cX = new AnimationCurve();
        AnimationCurve cY = new AnimationCurve();
        AnimationCurve cZ = new AnimationCurve();


        //get all the vector's points as keyframes
        //loop through the vector

        Keyframe[] aX = new Keyframe[inputPoints.Length];
        Keyframe[] aY = new Keyframe[inputPoints.Length];
        Keyframe[] aZ = new Keyframe[inputPoints.Length];

        for (int i = 0; i < inputPoints.Length; i++)
        {
            aX[i] = new Keyframe(i, inputPoints[i].x);
            aY[i] = new Keyframe(i, inputPoints[i].y);
            aZ[i] = new Keyframe(i, inputPoints[i].z);
        }

        //set the curve to have the new keyframes
        cX.keys = aX;
        cY.keys = aY;
        cZ.keys = aZ;

        // Weight 0 smooths the tangents through each key, so the line bends without sharp corners.
        for (int i = 0; i < inputPoints.Length; i++)
        {
            cX.SmoothTangents(i, 0);
            cY.SmoothTangents(i, 0);
            cZ.SmoothTangents(i, 0);
        }

        List<Vector3> returnVector = new List<Vector3>();
        for (int i = 0; i < inputPoints.Length; ++i)
        {
            returnVector.Add(inputPoints[i]);
            if (i + 1 < inputPoints.Length)
            {
                // Truncates, so spans shorter than segmentSize get no extra points. Two points 3.5
                // apart at size 1 give subCount 3, adding points at i+1/3 and i+2/3.
                int subCount = (int)(Vector3.Distance(inputPoints[i], inputPoints[i + 1]) / segmentSize);
                for (int j = 1; j < subCount; ++j)
                {
                    float time = (float)j / (float)subCount + i;
                    Vector3 newPos = new Vector3(cX.Evaluate(time), cY.Evaluate(time), cZ.Evaluate(time));
                    returnVector.Add(newPos);
                }
            }
        }
        return returnVector.ToArray();
    }



    /// <summary>
    /// Treats every input point as a control point of one Bezier curve, evaluated with de
    /// Casteljau. The curve passes only through the first and last points.
    /// </summary>
    public static Vector3[] MakeSmoothCurve(Vector3[] arrayToCurve, float smoothness, Transform tr, int sharpness)
    {
        //Create temp vectors
        List<Vector3> points;
        int curvedLength;
        int pointsLength = 0;

        //increase sharpness
        if (sharpness > 1)
        {
            List<Vector3> preCurvedArray = new List<Vector3>();//sharpened

            for (int i = 0; i < arrayToCurve.Length; i++)
            {
                for (int j = 0; j < sharpness; j++)
                {
                    // Repeating control points pulls the curve nearer to them, which is what
                    // sharpness controls.
                    preCurvedArray.Add(arrayToCurve[i]);
                }
            }
            return MakeSmoothCurve(preCurvedArray.ToArray(), smoothness, tr, 1);
        }

        curvedLength = 0;

        pointsLength = 0;

        //smooth value's minimum can only be 1;
        if (smoothness < 1.0f) smoothness = 1;

        curvedLength = arrayToCurve.Length;
        // 4 points at smoothness 2 give 7, and the loop makes 8 samples with t from 0 to 1.
        pointsLength = curvedLength * Mathf.RoundToInt(smoothness) - 1;

        points = new List<Vector3>(pointsLength);

        float t = 0.0f;

        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < pointsLength + 1; pointInTimeOnCurve++)
        {
            t = Mathf.InverseLerp(0, pointsLength, pointInTimeOnCurve);
            // A fresh copy each sample, because the inner loops overwrite the list in place.
            List<Vector3> ps = new List<Vector3>(arrayToCurve);

            for (int j = curvedLength - 1; j > 0; j--)
            {
                for (int i = 0; i < j; i++)
                {
                    ps[i] = (1 - t) * ps[i] + t * ps[i + 1];
                }
            }
            points.Add((tr != null) ? tr.TransformPoint(ps[0]) : ps[0]);
        }

        return points.ToArray(); //return new smooth Vector3 array
    }
}
