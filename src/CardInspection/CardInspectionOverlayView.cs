/*
 * Holds the overlay's widgets and turns button clicks into signals, but does no paging or crafting
 * itself. The mediator listens to those signals and calls back through the setters to show or hide
 * paging, show or hide crafting, and fill in the crafting numbers. SetConfig both stores the
 * config and signals it, so a mediator can pick the config up whether it registers before or after
 * the call.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// The full-screen card inspection: pages through cards and, where the config allows, crafts
    /// or recycles copies of the card shown. The mediator puts the inspection panel in PanelParent.
    /// </summary>
    public class CardInspectionOverlayView : View
    {
        public RectTransform PanelParent;
        public Button CloseButton;
        public Button NextButton;
        public Button PreviousButton;
        public Button BuyButton;
        public Button SellButton;
        public GameObject CraftingRoot;
        public TextMeshProUGUI OwnedCountLabel;
        public TextMeshProUGUI SparkBalanceLabel;
        public TextMeshProUGUI BuyPriceLabel;
        public TextMeshProUGUI SellPriceLabel;

        public readonly Signal CloseSignal = new Signal();
        public readonly Signal NextSignal = new Signal();
        public readonly Signal PreviousSignal = new Signal();
        public readonly Signal BuySignal = new Signal();
        public readonly Signal SellSignal = new Signal();
        public readonly Signal<CardInspectionOverlayConfig> ConfigSetSignal = new Signal<CardInspectionOverlayConfig>();

        public CardInspectionOverlayConfig Config { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            // Each button only dispatches its signal, so what a click does depends on the
            // listeners the mediator adds.
            CloseButton.onClick.AddListener(CloseSignal.Dispatch);
            NextButton.onClick.AddListener(NextSignal.Dispatch);
            PreviousButton.onClick.AddListener(PreviousSignal.Dispatch);
            BuyButton.onClick.AddListener(BuySignal.Dispatch);
            SellButton.onClick.AddListener(SellSignal.Dispatch);
        }

        public void SetConfig(CardInspectionOverlayConfig config)
        {
            Config = config;
            // Config is stored before dispatching, so a mediator that registers later can still
            // read it from the Config property.
            ConfigSetSignal.Dispatch(config);
        }

        public void SetPagingShown(bool shown)
        {
            // Next and previous are always shown or hidden together.
            NextButton.gameObject.SetActive(shown);
            PreviousButton.gameObject.SetActive(shown);
        }

        public void SetCraftingShown(bool shown)
        {
            CraftingRoot.SetActive(shown);
            // The crafting root and both trade buttons are toggled as one.
            BuyButton.gameObject.SetActive(shown);
            SellButton.gameObject.SetActive(shown);
        }

        public void SetCraftingValues(int ownedCount, int sparkBalance, int buyPrice, int sellPrice, bool canBuy, bool canSell)
        {
            // Formats the owned count with a leading x, so 3 shows as "x3". The buy and sell
            // buttons stay visible when they are not interactable, and are only disabled.
            OwnedCountLabel.text = string.Format("x{0}", ownedCount);
            SparkBalanceLabel.text = sparkBalance.ToString();
            BuyPriceLabel.text = buyPrice.ToString();
            SellPriceLabel.text = sellPrice.ToString();
            BuyButton.interactable = canBuy;
            SellButton.interactable = canSell;
        }
    }
}
