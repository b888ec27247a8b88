namespace Mivolor.VMS
{
	/// <summary>
	/// Read from one byte of the audio packet (BinaryReadHelper): keep the values.
	/// </summary>
	public enum AudioFrameFormat
	{
		AAC = 0,
		PCM = 1
	}
}
