/*
 * Wraps a library document block behind the IZKDocumentBlock interface, forwarding Load and seven
 * read-only properties to the stored instance. ReadData builds it from the result of
 * ReadZKDocumentData.
 */
using nstwcsLib;
using System;

namespace KzoReader
{
    public class VFP_ZKDocumentBlock : IZKDocumentBlock
    {
        private ZKDocumentBlock zKDocumentBlock = null;
        private VFP_ZKDocumentBlock()
        {
        }

        public VFP_ZKDocumentBlock(ZKDocumentBlock _zKDocumentBlock)
        {
            zKDocumentBlock = _zKDocumentBlock;
        }
        /// <summary>
        /// pData is passed by reference, so a replacement made by the wrapped Load reaches the
        /// caller.
        /// </summary>
        public void Load(ref object pData)
        {
            zKDocumentBlock.Load(ref pData);
        }

        public string InsurerName => zKDocumentBlock.InsurerName;

        public string InsurerID => zKDocumentBlock.InsurerID;

        public string CardID => zKDocumentBlock.CardID;

        public DateTime DateOfIssue => zKDocumentBlock.DateOfIssue;

        public DateTime DateOfExpiry => zKDocumentBlock.DateOfExpiry;

        public string ChipSerialNumber => zKDocumentBlock.ChipSerialNumber;

        public string PrintLanguage => zKDocumentBlock.PrintLanguage;
    }
}
