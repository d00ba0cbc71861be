using System.ComponentModel;
using AlriTia.Auxilliary;
using QuariVia.Assistants.Suggestion;
using QuariVia.Assistants.Suggestion.Strategies;

namespace AlriTia.Windows.GettingStarted
{
    /// <summary>
    /// The getting-started suggestions page: the suggested tags of all sources (companies,
    /// topics, roles, workspaces, teams), loaded when the page is first shown.
    /// </summary>
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class WizardSuggestedSimplePage : WizardSuggestedPage
    {
        private bool strategyLoaded;

        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
            base.PageEntered(buttons);
            if (strategyLoaded) return;
            strategyLoaded = true;
            LoadStrategy(new TagSuggestionsCompositeStrategy(new ITagSuggestionsStrategy[]
            {
                new TagSuggestionsStrategyCompanies(),
                new TagSuggestionsStrategyTopics(),
                new TagSuggestionsStrategyRoles(),
                new TagSuggestionsStrategyWorkspaces(),
                new TagSuggestionsStrategyTeams()
            }));
        }
    }
}
