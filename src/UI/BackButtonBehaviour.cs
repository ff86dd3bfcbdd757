namespace BravoNor.UI
{
    /// <summary>
    /// Behaviour that a back button can have.
    /// </summary>
    public enum BackButtonBehaviour
    {
        /// <summary>
        /// The action a back press triggers on the current screen or popup.
        /// </summary>
        DoNothing,
        MinimizeApp,
        GoToPreviousScreen,
        ClosePopUp,
        PromptDeleteDialog,
        PopToScreenName,
        ConcedeGame,
    }
}
