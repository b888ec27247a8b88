namespace Mivolor.VMS
{
	/// <summary>
	/// Steps of 90 degrees as in ImageRotation; 0 is no rotation.
	/// </summary>
	public enum ActiveDomeRotation
	{
		Degree90 = 1,
		Degree180 = 2,
		Degree270 = 3
	}
}
