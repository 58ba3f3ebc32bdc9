/*
 * Defines two mode names, category and tag investigations, as string constants.
 */
namespace Evrifen.Conversations.Request
{
    public static class InspectionsProcessorMode
    {
        public const string CategoryInvestigations = "category-investigations";
        public const string TagInvestigatios = "tag-investigations";
    }
}
