using System;
using System.Collections.Generic;
using System.Linq;
using QuariVia.Presentations;

namespace QuariVia.Assistants.Tips
{
    /// <summary>Picks tips at random from the loaded providers, each tip once per iteration.</summary>
    public class TipsFacade
    {
        private readonly List<ITipsProvider> providers = new List<ITipsProvider>();
        private readonly Random random = new Random();
        private List<IGuideTip> remaining = new List<IGuideTip>();

        public void LoadProvider(ITipsProvider provider)
        {
            if (provider == null || providers.Contains(provider)) return;
            providers.Add(provider);
            remaining.AddRange(TipsOf(provider));
        }

        private static IEnumerable<IGuideTip> TipsOf(ITipsProvider provider)
        {
            for (int i = 0; i < provider.TipsCount; i++)
            {
                var tip = provider.GetTip(i);
                if (tip != null && provider.IsTipValid(tip)) yield return tip;
            }
        }

        /// <summary>Starts over with every valid tip of every provider.</summary>
        public void RestartTipIteration()
        {
            remaining = providers.SelectMany(TipsOf).ToList();
        }

        public bool HasNext { get { return remaining.Count > 0; } }

        /// <summary>A tip not shown in this iteration yet; null when none is left.</summary>
        public IGuideTip GetRandomTip()
        {
            if (remaining.Count == 0) return null;
            int i = random.Next(remaining.Count);
            var tip = remaining[i];
            remaining.RemoveAt(i);
            return tip;
        }
    }
}

namespace QuariVia.Assistants.Tips.Providers
{
    /// <summary>
    /// A provider of one getting-started tip (resource GetGettingStartedContent_TipN) whose
    /// action is its TipsProvider...Link resource. The tip stays valid until its step is passed.
    /// </summary>
    public abstract class TipsProviderBase : ITipsProvider
    {
        private readonly int step;
        private readonly IGuideTip tip;

        protected TipsProviderBase(int step, string linkKey)
        {
            this.step = step;
            var texts = TextsResources.Instance;
            tip = new GuideTipClass(texts.GetText("GetGettingStartedContent_Tip" + step), true, texts.GetText("GetGettingStartedContent_Tip" + step), texts.GetText("GetGettingStartedContent_Tip" + step + (step <= 3 ? "_Actions" : "_Action")))
            {
                Action = texts.GetText(linkKey),
                TipIcon = step
            };
        }

        public bool IsTipValid(IGuideTip tip) { return tip != null && !string.IsNullOrEmpty(tip.Text) && !Configuration.Instance.PassedGettinsStartedStep(step - 1); }
        public int TipsCount { get { return 1; } }
        public IGuideTip GetTip(int index) { return index == 0 ? tip : null; }
    }

    public class TipsProviderManage : TipsProviderBase { public TipsProviderManage() : base(1, "TipsProviderManageLink") { } }
    public class TipsProviderSuggested : TipsProviderBase { public TipsProviderSuggested() : base(2, "TipsProviderSuggestedLink") { } }
    public class TipsProviderTagRecievedTags : TipsProviderBase { public TipsProviderTagRecievedTags() : base(3, "TipsProviderTagRecievedTagsLink") { } }
    public class TipsProviderTagThreading : TipsProviderBase { public TipsProviderTagThreading() : base(4, "TipsProviderTagThreadingLink") { } }
    public class TipsProviderConvertedFolders : TipsProviderBase { public TipsProviderConvertedFolders() : base(5, "TipsProviderConvertedFoldersLink") { } }
    public class TipsProviderFilterByTag : TipsProviderBase { public TipsProviderFilterByTag() : base(6, "TipsProviderFilterByTagLink") { } }
}
