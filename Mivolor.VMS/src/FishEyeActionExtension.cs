namespace Mivolor.VMS
{
	public static class FishEyeActionExtension
	{
		/// <summary>
		/// Converts an angle to the move/shift value. 
		/// </summary>
		/// <param name="angle">angle in degree</param>
		public static FishEyeAction FromAngle4Moves( int angle )
		{
			// Reduces the angle modulo 360 and snaps it to a multiple of 90 before the switch.
			angle = Kernel.NormalizeValue( angle % 360, 90 );
			switch( angle )
			{
				case 90:
					return FishEyeAction.MoveUp;
				case 180:
					return FishEyeAction.MoveLeft;
				case 270:
					return FishEyeAction.MoveDown;
				// Zero, 360 and anything that does not snap to 90, 180 or 270 all map to
				// MoveRight.
				default:
					return FishEyeAction.MoveRight;
			}
		}
	}
}
