/*
 * Wraps a library fixed perso block behind IZKFixedPersoBlock, forwarding Load and six read-only
 * properties to the stored instance. ReadData builds it from ReadZKFixedPersoData.
 */
using nstwcsLib;
using System;

namespace KzoReader
{
    public class VFP_ZKFixedPersoBlock : IZKFixedPersoBlock
    {
        private ZKFixedPersoBlock zkFixedPersoBlock = null;
        /// <summary>
        /// Private so an instance can only exist around a block given to the public constructor.
        /// </summary>
        private VFP_ZKFixedPersoBlock()
        {
        }

        public VFP_ZKFixedPersoBlock(ZKFixedPersoBlock _zkFixedPersoBlock)
        {
            zkFixedPersoBlock = _zkFixedPersoBlock;
        }
        public void Load(ref object pData)
        {
            zkFixedPersoBlock.Load(ref pData);
        }

        public string InsurantNumber => zkFixedPersoBlock.InsurantNumber;

        public string LastName => zkFixedPersoBlock.LastName;

        public string LastNameLatin => zkFixedPersoBlock.LastNameLatin;

        public string FirstName => zkFixedPersoBlock.FirstName;

        public string FirstNameLatin => zkFixedPersoBlock.FirstNameLatin;

        public DateTime DateOfBirth => zkFixedPersoBlock.DateOfBirth;
    }
}
