using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
	public class SchedulerConverter
	{
		private string bitScheduler;

		private readonly Dictionary<DayOfWeek, int> dayStartIndex = new Dictionary<DayOfWeek, int>
		{
			{DayOfWeek.Sunday, 0},
			{DayOfWeek.Monday, 24},
			{DayOfWeek.Tuesday, 48},
			{DayOfWeek.Wednesday, 72},
			{DayOfWeek.Thursday, 96},
			{DayOfWeek.Friday, 120},
			{DayOfWeek.Saturday, 144},
		};

		public SchedulerConverter(string scheduler)
		{
			bitScheduler = scheduler;
		}

		public List<SchedulerFilter> Convert()
		{
			if (!IsScheduleEnabledAllTheTime())
			{
				var intervalsByDay = GetIntervalsByDay();
				var builder = new SchedulerBuilder();

				foreach (var day in intervalsByDay.Keys)
				{
					foreach (var interval in intervalsByDay[day])
					{
						builder.InsertInterval(day, interval);
					}					
				}
				return builder.Schedulers;
			}

			return new List<SchedulerFilter>();
		}

		private bool IsScheduleEnabledAllTheTime()
		{
			return !bitScheduler.Contains('0');
		}

		// Guarda en un diccionario los intervalos agrupados (y ordenados) por día de la semana
		private Dictionary<DayOfWeek, List<TimeInterval>> GetIntervalsByDay()
		{
			var result = new Dictionary<DayOfWeek, List<TimeInterval>>();
			foreach (var dayIndex in dayStartIndex.Keys)
			{
				result.Add(dayIndex, GetIntervalsForADay(dayStartIndex[dayIndex]));
			}
			return result;
		}

		// Recorre cada etiqueta de 24 horas (una por día) y obtiene los períodos en las que la bandera está encendida (on)
		private List<TimeInterval> GetIntervalsForADay(int startIndex)
		{
			var dayScheduler = bitScheduler.Substring(startIndex, 24);

			var intervals = new List<TimeInterval>();
			var interval = new TimeInterval();
			var intervalStarted = false;

			for (var i = 0; i < 24; i++)
			{
				if (dayScheduler[i]=='1')
				{
					if (!intervalStarted)
					{
						interval.Start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, i, 0, 0);
						intervalStarted = true;
					}
				}
				else
				{
					if (intervalStarted)
					{
						interval.End = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, i, 0, 0);
						intervals.Add(interval);
						interval = new TimeInterval();
						intervalStarted = false;
					}
				}

				// Si no lo hago acá no me entraría al caso de la última hora que está encendida
				if (intervalStarted && i == 23)
				{
					interval.End = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
					intervals.Add(interval);
				}
			}

			return intervals;
		}
	}
}
