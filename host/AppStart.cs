// The engine's part of the start: asset paths, the first scene's root object, and the input a user gives.
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Application;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Configures the engine loop with the asset and data folders, creates the EventSystem object
    /// that Give's clicks are sent through, then the root object with AppContextView, and last
    /// broadcasts OnApplicationFocus with true.
    /// </summary>
    public static class AppStart
    {
        public static void Start(string assets, string persistentData)
        {
            EngineLoop.Configure(assets, persistentData);
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("ApplicationRoot").AddComponent<AppContextView>();
            EngineLoop.Broadcast("OnApplicationFocus", true);
        }

        /// <summary>
        /// Tries the current directory, then the application's base directory, walking up one
        /// parent at a time from each; run from repo/host/bin/Debug it checks
        /// repo/host/bin/Debug/src/Assets, then repo/host/bin/src/Assets, and so on up to
        /// repo/src/Assets.
        /// </summary>
        public static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), System.AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string assets = Path.Combine(dir.FullName, "src", "Assets");
                    if (Directory.Exists(assets))
                    {
                        return assets;
                    }
                }
            }
            throw new DirectoryNotFoundException("src/Assets not found above " + Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// Returns false when the input cannot be given yet, so the caller keeps it and tries again
        /// on a later frame; a null value means a click, any other value is text to type.
        /// </summary>
        public static bool Give(KeyValuePair<string, string> input)
        {
            GameObject target = GameObject.Find(input.Key);
            // As a user waits, the host waits while the control is shown but cannot be used.
            Selectable control = target == null ? null : target.GetComponent<Selectable>();
            // An object with no Selectable counts as usable; GameObject.Find sees only active
            // objects, so an inactive one also waits.
            if (target == null || (control != null && !control.IsInteractable()))
            {
                return false;
            }
            if (input.Value == null)
            {
                Console.WriteLine("[host] click " + input.Key);
                ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                return true;
            }
            InputField field = target.GetComponent<InputField>();
            if (field == null)
            {
                return false;
            }
            Console.WriteLine("[host] type into " + input.Key);
            field.ActivateInputField();
            field.text = input.Value;
            field.DeactivateInputField();
            return true;
        }
    }
}
