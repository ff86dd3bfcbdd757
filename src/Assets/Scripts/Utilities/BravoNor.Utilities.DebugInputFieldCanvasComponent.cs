/*
 * Supplies a debug menu entry that builds one input field from a prefab and forwards every edit to
 * a caller-supplied callback. It also keeps the latest text, so a later call to GetObjects starts
 * the new field from the last edit rather than the constructor's value.
 */
using System;
using System.Collections.Generic;
using BravoNor;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Utilities
{
    public class DebugInputFieldCanvasComponent : CanvasComponentDebugEntryNode
    {
        private const string INPUT_FIELD_PATH = "Prefabs/UI/InputField";
        
        private readonly ResourceInstantiator Instantiator;
        private readonly Action<string> OnChangeDelegate;
        private string StartingString;

        public DebugInputFieldCanvasComponent(ResourceInstantiator instantiator, Action<string> onChangeDelegate, string startingString)
        {
            Instantiator = instantiator;
            OnChangeDelegate = onChangeDelegate;
            StartingString = startingString;
        }
        
        public override IList<GameObject> GetObjects()
        {
            var myList = new List<GameObject>();
            
            var inputFieldPrefab = Instantiator.LoadResource<GameObject>(INPUT_FIELD_PATH);
            // With a null parent the instance is attached under no object here; it is handed back
            // in the returned list.
            var inputField = Instantiator.InstantiatePrefabWithoutContextAdd(inputFieldPrefab, null);
            
            myList.Add(inputField);
            
            var inputFieldComponent = inputField.GetComponent<InputField>();

            // Both listeners are attached before the text is assigned, so the assignment below can
            // reach OnChanged and the callback with the starting string.
            inputFieldComponent.onValueChanged.AddListener(OnChanged);
            inputFieldComponent.onValueChanged.AddListener(UpdateStartingText);
            inputFieldComponent.text = StartingString;

            return myList;
        }

        private void OnChanged(string newString)
        {
            OnChangeDelegate.Invoke(newString);
        }

        private void UpdateStartingText(string newString)
        {
            StartingString = newString;
        }
    }
}
