namespace Mivolor.VMS
{
    //*********************************************************************
    /// <summary>
    /// Методы-расширения для перечислимого типа PtzMoveSpeed
    /// </summary>
    public static class PtzMoveSpeedExtension
    {
        ///*********************************************************************
        /// <summary>
        /// Минимальное значение скорости 1
        /// </summary>
        public const int MinSpeed = 1;

        /// <summary>
        /// Максимальное значение скорости 5
        /// </summary>
        public const int MaxSpeed = 5;
        
        //*********************************************************************
        /// <summary>
        /// Получить числовое скоростное значение перечислимой константы 
        /// из диапазона [1; 5] для перечислимых констант типа PtzMoveSpeed, имеющих значения [0; 4].
        /// </summary>
        public static int ToLevelValue(this PtzMoveSpeed speed)
        {
            // PtzMoveSpeed values 0–4 map to levels 1–5. For example, Level1 gives 1 and Level5
            // gives 5.
            return (int) speed + 1;
        }

        //*********************************************************************
        /// <summary>
        /// Получить перечислимую константу типа PtzMoveSpeed на основе числового скоростного значения из диапазона
        /// [1; 5]. Функция всегда возвращает значение из допустимого для PtzMoveSpeed диапозона, значения вне
        /// диапазона ограничиваются его границами.
        /// </summary>
        public static PtzMoveSpeed FromLevelValue(int speedLevel)
        {
            if (speedLevel < MinSpeed)
                return PtzMoveSpeed.Level1;

            if (speedLevel > MaxSpeed)
                return PtzMoveSpeed.Level5;

            // This relies on Level1..Level5 having the values 0..4.
            return (PtzMoveSpeed) (speedLevel - MinSpeed);
        }
        
        //*********************************************************************
        /// <summary>
        /// Увеличить значение скорости на 1
        /// </summary>
        public static PtzMoveSpeed Increase(this PtzMoveSpeed speed)
        {
            // The value saturates: Level5.Increase() stays Level5 because FromLevelValue clamps
            // it.
            return FromLevelValue(ToLevelValue(speed) + 1);
        }

        //*********************************************************************
        /// <summary>
        /// Уменьшить значение скорости на 1
        /// </summary>
        public static PtzMoveSpeed Decrease(this PtzMoveSpeed speed)
        {
            // The value saturates: Level1.Decrease() stays Level1.
            return FromLevelValue(ToLevelValue(speed) - 1);
        }
    }
}
