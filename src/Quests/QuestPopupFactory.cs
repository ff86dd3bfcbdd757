/*
 * Starts loading a popup under a parent and returns the load request; onCreated receives the view.
 */
using System;
using UnityEngine;

namespace BravoNor.Quests
{
    public interface QuestPopupFactory
    {
        ResourceLoadRequest CreatePopup(QuestPopupConfig questPopupConfig, GameObject parent, Action<QuestPopupView> onCreated);
    }
}
