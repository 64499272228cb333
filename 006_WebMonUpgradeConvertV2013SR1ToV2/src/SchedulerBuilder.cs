using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
	internal class SchedulerBuilder
	{
		private List<SchedulerFilter> schedulers = new List<SchedulerFilter>();

		public List<SchedulerFilter> Schedulers => OptimizeSchedulerFilters(schedulers);

		public void InsertInterval(DayOfWeek day, TimeInterval interval)
		{
			schedulers.Add(new SchedulerFilter
			{
				Days = new List<DayOfWeek> { day },
				TimeRange = interval
			});
		}

		private List<SchedulerFilter> OptimizeSchedulerFilters(List<SchedulerFilter> schedulers)
		{
			var result = new List<SchedulerFilter>();

			foreach (var schedulerFilter in schedulers)
			{
				MergeSchedulerFilters(schedulerFilter, result);
			}

			return result;
		}

		// Recorre cada resultado y si ya hay un schedulerFilter en el resultado con el intervalo
		// actual solo agrega los días, a diferencia que lo agrega en una nueva lista
		private void MergeSchedulerFilters(SchedulerFilter schedulerFilter, List<SchedulerFilter> result)
		{
			if (result.Any())
			{
				foreach (var item in result)
				{
					if (item.TimeRange.Start == schedulerFilter.TimeRange.Start &&
						item.TimeRange.End == schedulerFilter.TimeRange.End)
					{
						item.Days.AddRange(schedulerFilter.Days);
						return;
					}
				}
			}
			result.Add(schedulerFilter);
		}
	}
}
