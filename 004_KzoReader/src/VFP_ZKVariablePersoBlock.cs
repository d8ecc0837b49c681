/*
 * Wraps a library variable perso block behind IZKVariablePersoBlock. Load and Store forward pData
 * by reference, and five properties read and write straight through to the stored block, so values
 * set here land on that block. ReadData builds it from ReadZKVariablePersoData.
 */
using nstwcsLib;
using System;

namespace KzoReader
{
    public class VFP_ZKVariablePersoBlock : IZKVariablePersoBlock
    {
        private ZKVariablePersoBlock zkVariablePersoBlock = null;
        /// <summary>
        /// Private so every instance wraps a block passed to the public constructor.
        /// </summary>
        private VFP_ZKVariablePersoBlock()
        {
        }

        public VFP_ZKVariablePersoBlock(ZKVariablePersoBlock _zkVariablePersoBlock)
        {
            zkVariablePersoBlock = _zkVariablePersoBlock;
        }
        /// <summary>
        /// Passed by reference, so a replacement the wrapped Load makes to pData reaches the
        /// caller.
        /// </summary>
        public void Load(ref object pData)
        {
            zkVariablePersoBlock.Load(ref pData);
        }

        /// <summary>
        /// The setters below write into the wrapped block, not into pData; only this call hands
        /// pData on.
        /// </summary>
        public void Store(ref object pData)
        {
            zkVariablePersoBlock.Store(ref pData);
        }

        public string CardID
        {
            get => zkVariablePersoBlock.CardID;
            set => zkVariablePersoBlock.CardID = value;
        }

        public DateTime DateOfIssue
        {
            get => zkVariablePersoBlock.DateOfIssue;
            set => zkVariablePersoBlock.DateOfIssue = value;
        }

        public DateTime DateOfExpiry
        {
            get => zkVariablePersoBlock.DateOfExpiry;
            set => zkVariablePersoBlock.DateOfExpiry = value;
        }

        /// <summary>
        /// Forwarded separately from DateOfExpiry; setting either one here leaves the other
        /// untouched.
        /// </summary>
        public bool DateOfExpirySpecified
        {
            get => zkVariablePersoBlock.DateOfExpirySpecified;
            set => zkVariablePersoBlock.DateOfExpirySpecified = value;
        }

        /// <summary>
        /// An int passed through unchanged, with no range check and no Specified partner.
        /// </summary>
        public int Permanent
        {
            get => zkVariablePersoBlock.Permanent;
            set => zkVariablePersoBlock.Permanent = value;
        }
    }
}
