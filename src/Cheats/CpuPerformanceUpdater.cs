using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Tracks Cpu data
	/// </summary>
	public class CpuPerformanceUpdater : PerformanceUpdater
	{
		private const int NB_DECIMAL = 1; // How many decimal do we want to display
		private const double UPDATE_INTERVAL_IN_SECONDS = 1; // The system memory samples are taken at in seconds.
		private readonly CheatsPerformanceMetricsView View;

		private string CpuUsage;
		private DateTime CpuLastUpdate = DateTime.Now;
		private readonly Dictionary<int, ProcessInfo> ProcessInfoDictionary = new Dictionary<int, ProcessInfo>();

		public CpuPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;
		}

		/// <summary>
		/// Samples the process list once a second or less, because GetProcesses is expensive.
		/// </summary>
		public void UpdateData()
		{
			DateTime now = DateTime.Now;
			TimeSpan passed = now.Subtract(CpuLastUpdate);
			if (passed.TotalSeconds > UPDATE_INTERVAL_IN_SECONDS)
			{
				CpuLastUpdate = now;
				UpdateCpuUsage();
			}
		}

		public void UpdateView()
		{
			View.TotalCpuUsageText.text = CpuUsage;
		}

		/// <summary>
		/// Adds up the CPU milliseconds of every process since the previous sample; a process seen
		/// for the first time adds its whole lifetime total.
		/// </summary>
		private void UpdateCpuUsage()
		{
			Process[] proccessList = Process.GetProcesses();
			double totalUsage = 0;
			foreach (Process process in proccessList)
			{
				try
				{
					ProcessInfo value = GetProcessInfoById(process.Id);
					if (value == null)
					{
						value = new ProcessInfo(process.Id, process.TotalProcessorTime.TotalMilliseconds);
						ProcessInfoDictionary.Add(process.Id, value);
						totalUsage += value.CpuUsage;
					}
					else
					{
						// Subtracts CpuUsage, the value from the previous sample, so each
						// process's delta covers one interval.
						totalUsage += process.TotalProcessorTime.TotalMilliseconds - value.CpuUsage;
						value.OldCpuUsage = value.CpuUsage;
						value.CpuUsage = process.TotalProcessorTime.TotalMilliseconds;
					}
				}
				catch (Exception)
				{
					// A process whose CPU time cannot be read is skipped for this sample.
					continue;
				}
			}

			// Dividing milliseconds by 10 gives a percentage of one second: 500 ms gives 50.0.
			// Values above 1000 or below 0 show as blank.
			double percent = totalUsage / 10;
			CpuUsage = percent > 1000 || percent < 0
				? string.Empty
				: percent.ToString("f" + Mathf.Clamp(NB_DECIMAL, 0, 10));
		}

		private ProcessInfo GetProcessInfoById(int id)
		{
			return ProcessInfoDictionary.ContainsKey(id) ? ProcessInfoDictionary[id] : null;
		}
	}
}
