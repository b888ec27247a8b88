/*
 * Keeps a moving average of queue length for each zone of a QueueCameraModule. Process records
 * each incoming zone state with the current time. Get drops samples older than the module's
 * averaging period and returns their rounded mean, and it flags a queue when that mean exceeds
 * MaxHumanCount. The set of zones is fixed at construction from module.Zones, and states for any
 * other zone index are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
	public class QueueDataSummarizer
	{
		private QueueCameraModule _module;
		private List<ZoneInfo> _zoneInfos;
		private DateTime _startTime;

		public QueueDataSummarizer(QueueCameraModule module)
		{
			if (module == null) throw new ArgumentNullException(); // module is null

			_module = module;
			_zoneInfos = new List<ZoneInfo>();
			_startTime = DateTime.Now;
			foreach (QueueZone zone in _module.Zones)
				_zoneInfos.Add(new ZoneInfo() { ZoneIndex = zone.Index, StateInfos = new List<StateInfo>() });
		}

		public void Process(QueueZoneState zoneState)
		{
			if (zoneState != null)
			{
				ZoneInfo zoneInfo = _zoneInfos.Find(z => z.ZoneIndex == zoneState.ZoneIndex);
				if (zoneInfo != null)
					zoneInfo.StateInfos.Add(new StateInfo() { QueueLength = zoneState.QueueLength, Time = DateTime.Now });
			}

			RemoveExtraResults();
		}

		public QueueZoneState Get(int zoneIndex)
		{
			RemoveExtraResults();

			// For the first AveragingPeriodSec seconds after construction the length is forced to
			// 0. For example, with a 30 s period, a Get at 10 s returns length 0.
			bool restartPeriod = (_module.AveragingPeriodSec > 0) && ((DateTime.Now - _startTime).TotalSeconds < _module.AveragingPeriodSec);
			ZoneInfo zoneInfo = _zoneInfos.Find(z => z.ZoneIndex == zoneIndex);
			int queueLength = zoneInfo != null && !restartPeriod ? Summarize(zoneInfo.StateInfos) : 0;
			return new QueueZoneState()
			{
				ZoneIndex = zoneIndex,
				QueueLength = queueLength,
				IsQueue = queueLength > _module.MaxHumanCount
			};
		}

		#region Private methods

		private int Summarize(List<StateInfo> stateInfos)
		{
			if (stateInfos.Count == 0)
				return 0;
			// Math.Round uses banker's rounding here, so samples [2, 3] average 2.5 and round to
			// 2.
			return (int)Math.Round(stateInfos.Average(si => si.QueueLength));
		}

		private void RemoveExtraResults()
		{
			DateTime startTime = DateTime.Now.AddSeconds(-_module.AveragingPeriodSec);
			foreach (ZoneInfo zoneInfo in _zoneInfos)
			{
				// Samples are appended in time order, so removal stops at the first sample that is
				// inside the window.
				while (zoneInfo.StateInfos.Count > 1) // we must have at least one value (to minimize gap at the beginning of averaging period
				{
					if (zoneInfo.StateInfos[0].Time < startTime)
						zoneInfo.StateInfos.RemoveAt(0);
					else
						break;
				}
			}
		}

		#endregion

		#region Private utility classes

		private class ZoneInfo
		{
			public int ZoneIndex;
			public List<StateInfo> StateInfos;
		}

		private class StateInfo
		{
			public int QueueLength;
			public DateTime Time;
		}

		#endregion
	}
}
