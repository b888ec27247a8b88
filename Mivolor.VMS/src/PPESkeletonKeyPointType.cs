namespace Mivolor.VMS
{
    /// 0 — Nose
    /// 1 — Left Eye
    /// 2 — Right Eye
    /// 3 — Left Ear
    /// 4 — Right Ear
    /// 5 — Left Shoulder
    /// 6 — Right Shoulder
    /// 7 — Left Elbow
    /// 8 — Right Elbow
    /// 9 — Left Wrist
    /// 10 — Right Wrist
    /// 11 — Left Hip
    /// 12 — Right Hip
    /// 13 — Left Knee
    /// 14 — Right Knee
    /// 15 — Left Ankle
    /// 16 — Right Ankle
    public enum PPESkeletonKeyPointType
    {
        /// <summary>
        /// The values 0 to 16 give 17 key points and match the table above. They index a point in
        /// the skeleton, so their order must not change.
        /// </summary>
        Nose = 0,
        LeftEye = 1,
        RightEye = 2,
        LeftEar = 3,
        RightEar = 4,
        LeftShoulder = 5,
        RightShoulder = 6,
        LeftElbow = 7,
        RightElbow = 8,
        LeftWrist = 9,
        RightWrist = 10,
        LeftHip = 11,
        RightHip = 12,
        LeftKnee = 13,
        RightKnee = 14,
        LeftAnkle = 15,
        RightAnkle = 16
    }
}
