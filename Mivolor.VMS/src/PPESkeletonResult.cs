/*
 * Holds the key points of one skeleton and derives the list of point pairs that connect them.
 * GetPairs looks up each body part with GetPoint. It passes each candidate pair to
 * AddToResultIfVisible, which keeps only pairs whose two points were both found. KeyPoints is
 * never null, copies take their points through CloneAllItems, and equality compares the point
 * lists.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPESkeletonResult : ICloneable
    {
        private List<PPESkeletonKeyPoint> _keyPoints = new List<PPESkeletonKeyPoint>();
        public List<PPESkeletonKeyPoint> KeyPoints
        {
            get
            {
                return _keyPoints;
            }
            set
            {
                // Null becomes an empty list; GetPoint and GetPairs then simply find nothing.
                _keyPoints = value ?? new List<PPESkeletonKeyPoint>();
            }
        }


        public PPESkeletonResult()
        {
        }

        /// <summary>
        /// Stores the given list itself, not a copy, so later changes by the caller show through;
        /// null gives an empty list.
        /// </summary>
        public PPESkeletonResult(List<PPESkeletonKeyPoint> keyPoints)
        {
            KeyPoints = keyPoints;
        }

        public PPESkeletonResult(PPESkeletonResult result)
        {
            if (result == null)
                throw new ArgumentNullException();

            KeyPoints = result.KeyPoints.CloneAllItems();
        }


        public object Clone()
        {
            return new PPESkeletonResult(this);
        }

        /// <summary>
        /// Requires the exact runtime type, then compares the point lists with AreItemsEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var m = (PPESkeletonResult)obj;
            return KeyPoints.AreItemsEqual(m.KeyPoints);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds up to 18 pairs. These are the face links from nose to eyes to ears, ears to
        /// shoulders, each arm, each side from shoulder to hip to knee to ankle, plus the shoulder
        /// line and the hip line. Example: with every point present the result has 18 pairs. If
        /// only LeftWrist is missing, the LeftElbow–LeftWrist pair is dropped and 17 remain.
        /// </summary>
        public List<Tuple<PPESkeletonKeyPoint, PPESkeletonKeyPoint>> GetPairs()
        {
            var res = new List<Tuple<PPESkeletonKeyPoint, PPESkeletonKeyPoint>>();
            var nose = GetPoint(PPESkeletonKeyPointType.Nose);
            var leftEye = GetPoint(PPESkeletonKeyPointType.LeftEye);
            var rightEye = GetPoint(PPESkeletonKeyPointType.RightEye);
            var leftEar = GetPoint(PPESkeletonKeyPointType.LeftEar);
            var rightEar = GetPoint(PPESkeletonKeyPointType.RightEar);
            var leftShlpder = GetPoint(PPESkeletonKeyPointType.LeftShoulder);
            var rightShoulder = GetPoint(PPESkeletonKeyPointType.RightShoulder);
            var leftElbow = GetPoint(PPESkeletonKeyPointType.LeftElbow);
            var rightElbow = GetPoint(PPESkeletonKeyPointType.RightElbow);
            var leftWrist = GetPoint(PPESkeletonKeyPointType.LeftWrist);
            var rightWrist = GetPoint(PPESkeletonKeyPointType.RightWrist);
            var leftHip = GetPoint(PPESkeletonKeyPointType.LeftHip);
            var rightHip = GetPoint(PPESkeletonKeyPointType.RightHip);
            var leftKnee = GetPoint(PPESkeletonKeyPointType.LeftKnee);
            var rightKnee = GetPoint(PPESkeletonKeyPointType.RightKnee);
            var leftAnkle = GetPoint(PPESkeletonKeyPointType.LeftAnkle);
            var rightAnkle = GetPoint(PPESkeletonKeyPointType.RightAnkle);

            AddToResultIfVisible(res, nose, leftEye);
            AddToResultIfVisible(res, nose, rightEye);
            AddToResultIfVisible(res, leftEye, leftEar);
            AddToResultIfVisible(res, rightEye, rightEar);
            AddToResultIfVisible(res, leftEar, leftShlpder);
            AddToResultIfVisible(res, rightEar, rightShoulder);
            AddToResultIfVisible(res, leftShlpder, leftElbow);
            AddToResultIfVisible(res, rightShoulder, rightElbow);
            AddToResultIfVisible(res, leftElbow, leftWrist);
            AddToResultIfVisible(res, rightElbow, rightWrist);
            AddToResultIfVisible(res, leftShlpder, leftHip);
            AddToResultIfVisible(res, rightShoulder, rightHip);
            AddToResultIfVisible(res, leftHip, leftKnee);
            AddToResultIfVisible(res, rightHip, rightKnee);
            AddToResultIfVisible(res, leftKnee, leftAnkle);
            AddToResultIfVisible(res, rightKnee, rightAnkle);
            AddToResultIfVisible(res, leftShlpder, rightShoulder);
            AddToResultIfVisible(res, leftHip, rightHip);

            return res;
        }

        /// <summary>
        /// Returns the first point of the requested type, or null if there is none; any later
        /// duplicates are ignored.
        /// </summary>
        public PPESkeletonKeyPoint GetPoint(PPESkeletonKeyPointType type)
        {
            return KeyPoints.Find(p => p.Type == type);
        }

        /// <summary>
        /// Adds the pair only when both points were found; IsVisible and Visibility are not
        /// consulted.
        /// </summary>
        private void AddToResultIfVisible(List<Tuple<PPESkeletonKeyPoint, PPESkeletonKeyPoint>> result, PPESkeletonKeyPoint point1, PPESkeletonKeyPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                result.Add(new Tuple<PPESkeletonKeyPoint, PPESkeletonKeyPoint>(point1, point2));
            }
        }
    }
}
