#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Mivolor.VMS
{
	// Класс с полными кадрами, на которые можно ссылаться, и метаданными для них
	public class RefFullFrameList : IDisposable
	{
		#region Public Fields

		public readonly List<RefFullFrame> Frames;

		#endregion

		#region Public Properties

		// Количество полных кадров
		public int Count { get { return Frames.Count; } }

		#endregion

		#region Construction

		// Конструктор
		public RefFullFrameList(List<RefFullFrame> frames)
		{
			// Проверка
			if (frames == null)
				throw new ArgumentNullException();

			Frames = frames;
		}

		#endregion

		#region IDisposable members

		// Метод, реализующий интерфейс IDisposable
		public void Dispose()
		{
			// Disposes every frame but keeps them in the list; the list itself is owned by the
			// caller who passed it in.
			Frames.ForEach(fr => fr.Dispose());
		}

		#endregion
	}
}
