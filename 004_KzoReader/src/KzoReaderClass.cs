/*
 * Reads a card through the first listed smart-card reader. It opens the card, pulls four data
 * blocks into wrappers, and lets callers release the card and start over with a fresh read
 * service.
 */
namespace KzoReader
{
    public class KzoReaderClass
    {
        private readonly nstwcsLib.SmartCardService SmartCardService = new nstwcsLib.SmartCardService();
        private nstwcsLib.DocReadService _docReadService = new nstwcsLib.DocReadService();

        public CardData ReadData()
        {
            // Returns null when no reader list comes back, before any card is opened.
            dynamic r = SmartCardService.ListReaders();
            if (r == null)
                return null;
            // InitCard must run before the reads below, and the object initializer then reads the
            // blocks in the order written.
            _docReadService.InitCard(r[0], 1);
            return new CardData
            {
                ZkFixedPersoBlock = new VFP_ZKFixedPersoBlock(_docReadService.ReadZKFixedPersoData()),
                ZkVariablePersoBlock = new VFP_ZKVariablePersoBlock(_docReadService.ReadZKVariablePersoData()),
                ZkDocumentBlock = new VFP_ZKDocumentBlock(_docReadService.ReadZKDocumentData()),
                ZkVariableAdminBlock = new VFP_ZKVariableAdminBlock(_docReadService.ReadZKVariableAdminData()),
            };
        }

        public void Reset()
        {
            // The card is released before the service is replaced so the old one lets go of it;
            // the reader-listing service is kept.
            _docReadService.ReleaseCard();
            _docReadService = new nstwcsLib.DocReadService();
        }
    }
}
