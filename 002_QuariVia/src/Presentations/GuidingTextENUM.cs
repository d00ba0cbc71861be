/*
 * Keys for guiding texts with explicit values from 1 to 19 and 3 left out; because every value is
 * explicit, reordering or inserting members does not shift existing numbers.
 */
namespace QuariVia.Presentations
{
    public enum GuidingTextENUM
    {
        ManageTagsAndWorkspaces=1,
        ManageTeams=2,
        ManaualRegistration=4,
        StartImpera=5,
        Welcome=6,
        GettingStarted=7,
        BoxesPrefernces=8,
        DisconnectedItem=9,
        SolutionTeamCollaboration=10,
        SolutionSimpleContentSharing=11,
        SolutionEnhanceProjectCollaboration=12,
        SolutionEffectiveActionsManagement=13,
        SolutionDriveSharepointAdoption=14,
        SolutionAddSocialCollaborationLayer=15,
        EngageTeamSol=16,
        ID_InternalCommunicationPlatform=17,
        ManageWorkspaces=18,
        MetaGroupsManage=19
    }
}
