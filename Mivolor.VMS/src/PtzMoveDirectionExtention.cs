/*
 * Converts between PTZ move directions and angles in degrees, where 0 is right and angles grow
 * counterclockwise (90 up, 180 left, 270 down), and splits diagonal directions into their
 * horizontal and vertical parts. FromAngle8Moves and FromAngle4Moves both reduce the angle modulo
 * 360, snap it with Kernel.NormalizeValue to a step of 45 or 90, and map the snapped value.
 * ToAngle gives the matching angle back for the eight directions. IsSimple and ToSimpleDirections
 * agree on which four directions are diagonal.
 */
namespace Mivolor.VMS
{
    //*********************************************************************
    /// <summary>
    /// Методы-расширения для перечислимого типа PtzMoveDirection
    /// </summary>
    public static class PtzMoveDirectionExtention
    {
        //*********************************************************************
        /// <summary>
        /// Направление в зависимости от угла с учётом всех 8 направлений.
        /// На вход принимается угол.
        /// </summary>
        public static PtzMoveDirection FromAngle8Moves(int angle)
        {
            // C# % keeps the sign, so -90 stays -90 here. Only a snapped value equal to one of the
            // listed cases maps to a direction other than Right.
            angle %= 360;
            angle = Kernel.NormalizeValue(angle, 45);
            switch (angle)
            {
                case 45:
                    return PtzMoveDirection.RightUp;
                
                case 90:
                    return PtzMoveDirection.Up;
                
                case 135:
                    return PtzMoveDirection.LeftUp;
                
                case 180:
                    return PtzMoveDirection.Left;
                
                case 225:
                    return PtzMoveDirection.LeftDown;
                
                case 270:
                    return PtzMoveDirection.Down;
                
                case 315:
                    return PtzMoveDirection.RightDown;
                
                // Zero and any value not listed above map to Right.
                default:
                    return PtzMoveDirection.Right;
            }
        }
        
        //*********************************************************************
        /// <summary>
        /// Направление в зависимости от угла с учётом 4 направлений.
        /// На вход принимается угол.
        /// </summary>
        public static PtzMoveDirection FromAngle4Moves(int angle)
        {
            angle %= 360;
            // Same steps on a 90-degree grid; unlisted values, including 0, map to Right.
            angle = Kernel.NormalizeValue(angle, 90);
            switch (angle)
            {
                case 90:
                    return PtzMoveDirection.Up;
                
                case 180:
                    return PtzMoveDirection.Left;
                
                case 270:
                    return PtzMoveDirection.Down;
                
                default:
                    return PtzMoveDirection.Right;
            }
        }
        
        //*********************************************************************
        /// <summary>
        /// Получить угол для согласованного направления с учётом 8 направлений
        /// </summary>
        public static int ToAngle(this PtzMoveDirection direction)
        {
            // Inverse of FromAngle8Moves for the eight directions, for example RightDown gives
            // 315.
            switch (direction)
            {
                case PtzMoveDirection.RightUp:
                    return 45;
                
                case PtzMoveDirection.Up:
                    return 90;
                
                case PtzMoveDirection.LeftUp:
                    return 135;
                
                case PtzMoveDirection.Left:
                    return 180;
                
                case PtzMoveDirection.LeftDown:
                    return 225;
                
                case PtzMoveDirection.Down:
                    return 270;
                
                case PtzMoveDirection.RightDown:
                    return 315;
                
                // Right and any direction not listed return 0.
                default:
                    return 0;
            }
        }
        
        //*********************************************************************
        /// <summary>
        /// Проверяет, является ли направление простым, то есть не комбинированным по типу RightUp, LeftDown
        /// </summary>
        public static bool IsSimple(this PtzMoveDirection direction)
        {
            // The four diagonal directions are not simple; every other value is.
            return !direction.In(
                PtzMoveDirection.LeftDown,
                PtzMoveDirection.LeftUp,
                PtzMoveDirection.RightDown,
                PtzMoveDirection.RightUp);
        }
        
        //*********************************************************************
        /// <summary>
        /// Разбивает составное направление на простые (не комбинированные) типа RightUp, LeftDown.
        /// </summary>
        public static PtzMoveDirection[] ToSimpleDirections(this PtzMoveDirection direction)
        {
            // Diagonals split into the horizontal part first, then the vertical, for example
            // LeftUp gives [Left, Up]. Any other direction comes back alone in a one-element
            // array.
            switch (direction)
            {
                case PtzMoveDirection.LeftDown:
                    return new[] {PtzMoveDirection.Left, PtzMoveDirection.Down};
                
                case PtzMoveDirection.LeftUp:
                    return new[] {PtzMoveDirection.Left, PtzMoveDirection.Up};
                
                case PtzMoveDirection.RightDown:
                    return new[] {PtzMoveDirection.Right, PtzMoveDirection.Down};
                
                case PtzMoveDirection.RightUp:
                    return new[] {PtzMoveDirection.Right, PtzMoveDirection.Up};
                
                default:
                    return new[]{direction};
            }
        }
    }
}
