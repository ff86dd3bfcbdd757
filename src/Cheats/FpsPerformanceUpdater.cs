using UnityEngine;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Tracks FPS
	/// </summary>
	public class FpsPerformanceUpdater : PerformanceUpdater
	{
		private const float MIN_FPS_THRESHOLD = 30.0f;
		private const float FREQUENCY = 0.5f; // The update frequency of the fps
		private const int NB_DECIMAL = 1; // How many decimal do we want to display

		private readonly CheatsPerformanceMetricsView View;

		// Modified by the tracking code
		private float Accum; // FPS accumulated over the interval
		private int FramesThisInterval; // Frames drawn over the interval
		private long TotalFramesCount;

		// Modified by the calculations
		private string SFps; // The fps formatted into a string.
		private string AverageFpsString;
		private string LowFpsString;
		private string HighFpsString;

		private int FpsUnderThresholdCount;
		private bool FirstUpdate = true;
		private float AverageFps = 0;
		private float LowFps = float.MaxValue;
		private float HighFps = 0;
		private float TotalFpsSamples;

		/// <summary>
		/// Per-frame samples come from UpdateSignal; UpdateData and UpdateView are called
		/// separately to turn them into interval figures and text.
		/// </summary>
		public FpsPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;
			View.UpdateSignal.AddListener(UpdatePerformanceMetrics);
			View.OnResetCountersButtonClickedSignal.AddListener(ResetCounters);
		}

		/// <summary>
		/// Resets only average, low and high; the under-threshold and total frame counts keep
		/// going.
		/// </summary>
		private void ResetCounters()
		{
			TotalFpsSamples = 0;
			AverageFps = 0;
			LowFps = float.MaxValue;
			HighFps = 0;
		}

		/// <summary>
		/// Runs once per frame and accumulates samples; UpdateData turns them into the figures
		/// shown.
		/// </summary>
		private void UpdatePerformanceMetrics()
		{
			// Count the frame and total elapsed time.  frameTime is the time increment since
			// the last frame, so the framerate is 1.0/frameTime.  As title claims,
			// we will graph the speed.

			// By using Timescale, you can have 2x FPS for Pacing Test.
			float speed = Time.timeScale / Time.deltaTime;
			// Each sample is timeScale / deltaTime. With timeScale 1 and deltaTime 0.02 the sample
			// is 50; timeScale 0 gives 0, which is not counted as low.
			Accum = Accum + speed;

			// There is often a very low FPS value at the beginning.  Discard this first sample for more meaningful LAO.
			// Also, time scale low than 1 mean bullet time or game pause: FPS will appear low there.
			if (!FirstUpdate && speed > 0 && speed < MIN_FPS_THRESHOLD)
				FpsUnderThresholdCount++;

			++FramesThisInterval;

			++TotalFramesCount;
			FirstUpdate = false;
		}

		/// <summary>
		/// Closes the current interval. With no frames since the last call the divide gives NaN,
		/// but the guard keeps every shown value unchanged.
		/// </summary>
		public void UpdateData()
		{
			// Calculate the text values
			float fps = Accum / FramesThisInterval;

			// Counts an interval even when it had no frames, which gives the later running average
			// a smaller weight.
			TotalFpsSamples++;

			if (FramesThisInterval > 0)
			{
				SFps = GetFpsString(fps);

				// Running mean across intervals: a previous average of 60 over 2 samples plus a
				// new 30 gives (60*1+30)/2 = 45 when TotalFpsSamples is 2.
				AverageFps = (AverageFps * (TotalFpsSamples - 1) + fps) / TotalFpsSamples;
				AverageFpsString = GetFpsString(AverageFps);

				if (fps < LowFps)
				{
					LowFps = fps;
					LowFpsString = GetFpsString(fps);
				}

				if (fps > HighFps)
				{
					HighFps = fps;
					HighFpsString = GetFpsString(fps);
				}
			}

			// Reset
			Accum = 0.0f;
			FramesThisInterval = 0;
		}

		/// <summary>
		/// Text fields stay null until the first interval that had frames.
		/// </summary>
		public void UpdateView()
		{
			View.CurrentFpsText.text = SFps;
			View.AverageFpsText.text = AverageFpsString;
			View.LowFpsText.text = LowFpsString;
			View.HighFpsText.text = HighFpsString;
			View.FpsUnderThresholdCountText.text = FpsUnderThresholdCount.ToString();
			View.FrameCountText.text = TotalFramesCount.ToString();
		}

		private string GetFpsString(float fps)
		{
			// Format "f1" gives one decimal, so 59.97 is shown as "60.0".
			string ret = fps.ToString("f" + Mathf.Clamp(NB_DECIMAL, 0, 10));
			return ret;
		}
	}
}
