// Stand-in for AntFarm.ToasterView and AntFarm.ToastViewMediator: the short notice of a friend's chat message, closed with its button.
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace AntFarm
{
    public class ToasterView : View
    {
        public Text MessageText;
        public Button CloseButton;
        public string Message { get; private set; }

        public readonly Signal OnCloseButtonClickedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(OnCloseButtonClickedSignal.Dispatch);
            }
        }

        public void Close()
        {
            ScreenView.CloseScreenOf(this);
        }

        public void SetMessage(string message)
        {
            Message = message;
            if (MessageText != null)
            {
                MessageText.text = message;
            }
        }
    }

    public class ToastViewMediator : Mediator
    {
        [Inject] public ToasterView View { get; set; }

        public override void OnRegister()
        {
            View.OnCloseButtonClickedSignal.AddListener(OnCloseButtonClicked);
        }

        public override void OnRemove()
        {
            View.OnCloseButtonClickedSignal.RemoveListener(OnCloseButtonClicked);
        }

        protected virtual void OnCloseButtonClicked()
        {
            View.Close();
        }
    }

    public abstract class SortComparerBase : System.Collections.Generic.IComparer<FriendRecord>
    {
        public abstract int Compare(FriendRecord a, FriendRecord b);
    }
}
