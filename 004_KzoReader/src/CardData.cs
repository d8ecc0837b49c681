/*
 * Groups the four wrapped card blocks that one read fills; each property is settable and starts
 * null.
 */
namespace KzoReader
{
    public class CardData
    {
        public VFP_ZKDocumentBlock ZkDocumentBlock { get; set; }
        public VFP_ZKFixedPersoBlock ZkFixedPersoBlock { get; set; }
        public VFP_ZKVariablePersoBlock ZkVariablePersoBlock { get; set; }
        public VFP_ZKVariableAdminBlock ZkVariableAdminBlock { get; set; }
    }
}
