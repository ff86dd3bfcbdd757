/*
 * Drives the performance overlay: it samples metrics through updaters chosen from the view's
 * RunType and refreshes the view's text at most about once a second. Sampling runs both from a
 * coroutine every half second and from every Update signal. Text refresh runs from OnGUI behind a
 * wall-clock throttle. The updater list stays empty until Start, so any tick before then does
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.AutomationServer;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Networking;

namespace BravoNor.Cheats
{
    public class CheatsPerformanceMetricsViewMediator : Mediator
    {
        /// <summary>
        /// Seconds between coroutine samples; WaitForSeconds uses scaled time, so a time scale of 0
        /// halts this loop but not the Update-driven sampling.
        /// </summary>
        private const float FREQUENCY = 0.5f;
        /// <summary>
        /// Compared with a strict greater-than, so an OnGUI call exactly 1.0 s after the last
        /// refresh waits for the next call.
        /// </summary>
        private const double UPDATE_INTERVAL_IN_SECONDS = 1.0;

        private readonly List<PerformanceUpdater> Updaters = new List<PerformanceUpdater>();

        private DateTime LastUpdate = DateTime.Now;

        [Inject]
        public CheatsPerformanceMetricsView View { private get; set; }

        [Inject]
        public AutomationServerData AutomationServerData { private get; set; }

        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        public override void OnRegister()
        {
            // The loop never exits on its own; it ends only when Unity stops the mediator's
            // coroutines, e.g. when its GameObject is destroyed or deactivated.
            StartCoroutine(HandleUpdate());

            View.OnGUISignal.AddListener(UpdatePerformanceMetricsText);
            View.UpdateSignal.AddListener(UpdatePerformanceMetrics);
        }

        /// <summary>
        /// The view registers while it is instantiated, before its RunType is set, so the
        /// updaters are chosen at Start.
        /// </summary>
        private void Start()
        {
            CreateUpdaters();
        }

        private void CreateUpdaters()
        {
            // Any value outside these cases adds nothing, and the order of the list sets the order
            // in which updaters run.
            switch (View.RunType)
            {
                case PerformanceRunType.Fps:
                    Updaters.Add(new FpsPerformanceUpdater(View));
                    Updaters.Add(new CpuPerformanceUpdater(View));
                    break;
                case PerformanceRunType.Memory:
                    Updaters.Add(new MemoryPerformanceUpdater(View));
                    Updaters.Add(new MiscellaneousPerformanceUpdater(View, AutomationServerData, AssetBundleHeap));
                    break;
                case PerformanceRunType.All:
                    Updaters.Add(new FpsPerformanceUpdater(View));
                    Updaters.Add(new MemoryPerformanceUpdater(View));
                    Updaters.Add(new CpuPerformanceUpdater(View));
                    Updaters.Add(new MiscellaneousPerformanceUpdater(View, AutomationServerData, AssetBundleHeap));
                    break;
            }
        }

        private void UpdatePerformanceMetrics()
        {
            for (var i = 0; i < Updaters.Count; i++)
            {
                Updaters[i].UpdateData();
            }
        }

        private IEnumerator HandleUpdate()
        {
            while (true)
            {
                UpdatePerformanceMetrics();

                yield return new WaitForSeconds(FREQUENCY);
            }
        }

        private void UpdatePerformanceMetricsText()
        {
            var now = DateTime.Now;
            if ((now.Subtract(LastUpdate)).TotalSeconds > UPDATE_INTERVAL_IN_SECONDS)
            {
                LastUpdate = now;
                UpdateView();
            }
        }

        private void UpdateView()
        {
            for (var i = 0; i < Updaters.Count; i++)
            {
                Updaters[i].UpdateView();
            }
        }        
    }
}
