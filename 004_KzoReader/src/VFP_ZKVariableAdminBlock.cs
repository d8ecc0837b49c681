/*
 * Wraps a library variable admin block behind IZKVariableAdminBlock so it can be read and edited
 * through one object. Load and Store pass pData by reference to the wrapped block. Every property
 * getter and setter forwards straight to the same-named member of that block, and the wrapper
 * holds no values of its own. Many values come with a bool Specified partner that is forwarded as
 * a separate property. ReadData builds it from ReadZKVariableAdminData.
 */
using nstwcsLib;
using System;

namespace KzoReader
{
    public class VFP_ZKVariableAdminBlock : IZKVariableAdminBlock
    {
        /// <summary>
        /// The only state here; every member below reads or writes through it.
        /// </summary>
        private ZKVariableAdminBlock zkVariableAdminBlock = null;
        /// <summary>
        /// Private so an instance can only exist around a block given to the public constructor.
        /// </summary>
        private VFP_ZKVariableAdminBlock()
        {
        }

        /// <summary>
        /// The block passed here is what all later Load, Store and property calls act on.
        /// </summary>
        public VFP_ZKVariableAdminBlock(ZKVariableAdminBlock _zkVariableAdminBlock)
        {
            zkVariableAdminBlock = _zkVariableAdminBlock;
        }

        /// <summary>
        /// Passed by reference, so a replacement the wrapped Load makes to pData reaches the
        /// caller.
        /// </summary>
        public void Load(ref object pData)
        {
            zkVariableAdminBlock.Load(ref pData);
        }

        /// <summary>
        /// The setters here change only the wrapped block; Store is the only member that hands
        /// pData to it, by reference.
        /// </summary>
        public void Store(ref object pData)
        {
            zkVariableAdminBlock.Store(ref pData);
        }

        /// <summary>
        /// Both read and write forward to the wrapped block with no checks, and the same pattern
        /// holds for every property in this class.
        /// </summary>
        public string CardID
        {
            get => zkVariableAdminBlock.CardID;
            set => zkVariableAdminBlock.CardID = value;
        }

        /// <summary>
        /// ParentName and ParentNameSpecified are separate forwards; setting one here does not set
        /// the other.
        /// </summary>
        public string ParentName
        {
            get => zkVariableAdminBlock.ParentName;
            set => zkVariableAdminBlock.ParentName = value;
        }

        public bool ParentNameSpecified
        {
            get => zkVariableAdminBlock.ParentNameSpecified;
            set => zkVariableAdminBlock.ParentNameSpecified = value;
        }

        /// <summary>
        /// Has its own Specified flag, which this wrapper keeps independent of ParentNameSpecified.
        /// </summary>
        public string ParentNameLatin
        {
            get => zkVariableAdminBlock.ParentNameLatin;
            set => zkVariableAdminBlock.ParentNameLatin = value;
        }

        public bool ParentNameLatinSpecified
        {
            get => zkVariableAdminBlock.ParentNameLatinSpecified;
            set => zkVariableAdminBlock.ParentNameLatinSpecified = value;
        }

        /// <summary>
        /// An int passed through unchanged; no range is enforced here.
        /// </summary>
        public int Gender
        {
            get => zkVariableAdminBlock.Gender;
            set => zkVariableAdminBlock.Gender = value;
        }

        /// <summary>
        /// Has no Specified partner, and the wrapper passes any string, null included, to the
        /// wrapped block.
        /// </summary>
        public string IDNumber
        {
            get => zkVariableAdminBlock.IDNumber;
            set => zkVariableAdminBlock.IDNumber = value;
        }

        /// <summary>
        /// The address members from here down to Apartment forward one by one, and only PostNumber,
        /// Entrance and Apartment have Specified flags.
        /// </summary>
        public string Street
        {
            get => zkVariableAdminBlock.Street;
            set => zkVariableAdminBlock.Street = value;
        }

        /// <summary>
        /// Kept as a string, so leading zeros or non-digit text pass through unchanged.
        /// </summary>
        public string PostNumber
        {
            get => zkVariableAdminBlock.PostNumber;
            set => zkVariableAdminBlock.PostNumber = value;
        }

        /// <summary>
        /// In this wrapper, setting this flag does not alter PostNumber, and setting PostNumber
        /// does not alter the flag.
        /// </summary>
        public bool PostNumberSpecified
        {
            get => zkVariableAdminBlock.PostNumberSpecified;
            set => zkVariableAdminBlock.PostNumberSpecified = value;
        }

        public string Municipality
        {
            get => zkVariableAdminBlock.Municipality;
            set => zkVariableAdminBlock.Municipality = value;
        }

        public string Place
        {
            get => zkVariableAdminBlock.Place;
            set => zkVariableAdminBlock.Place = value;
        }

        public string StreetCode
        {
            get => zkVariableAdminBlock.StreetCode;
            set => zkVariableAdminBlock.StreetCode = value;
        }

        /// <summary>
        /// Typed string despite its name, so any text is passed through as given.
        /// </summary>
        public string Number
        {
            get => zkVariableAdminBlock.Number;
            set => zkVariableAdminBlock.Number = value;
        }

        public string Entrance
        {
            get => zkVariableAdminBlock.Entrance;
            set => zkVariableAdminBlock.Entrance = value;
        }

        /// <summary>
        /// Like the other flags, it is forwarded on its own, and writing Entrance does not change
        /// it.
        /// </summary>
        public bool EntranceSpecified
        {
            get => zkVariableAdminBlock.EntranceSpecified;
            set => zkVariableAdminBlock.EntranceSpecified = value;
        }

        public string Apartment
        {
            get => zkVariableAdminBlock.Apartment;
            set => zkVariableAdminBlock.Apartment = value;
        }

        public bool ApartmentSpecified
        {
            get => zkVariableAdminBlock.ApartmentSpecified;
            set => zkVariableAdminBlock.ApartmentSpecified = value;
        }

        /// <summary>
        /// Passed through as a string with no Specified partner, like the two InsuranceBasis
        /// members after it.
        /// </summary>
        public string RZZOUserRegistrationNumber
        {
            get => zkVariableAdminBlock.RZZOUserRegistrationNumber;
            set => zkVariableAdminBlock.RZZOUserRegistrationNumber = value;
        }

        public string InsuranceBasisRZZOCode
        {
            get => zkVariableAdminBlock.InsuranceBasisRZZOCode;
            set => zkVariableAdminBlock.InsuranceBasisRZZOCode = value;
        }

        public string InsuranceBasisRZZO
        {
            get => zkVariableAdminBlock.InsuranceBasisRZZO;
            set => zkVariableAdminBlock.InsuranceBasisRZZO = value;
        }

        /// <summary>
        /// Each Carrier member from here down has its own Specified flag, forwarded as a separate
        /// property.
        /// </summary>
        public string CarrierRelationship
        {
            get => zkVariableAdminBlock.CarrierRelationship;
            set => zkVariableAdminBlock.CarrierRelationship = value;
        }

        public bool CarrierRelationshipSpecified
        {
            get => zkVariableAdminBlock.CarrierRelationshipSpecified;
            set => zkVariableAdminBlock.CarrierRelationshipSpecified = value;
        }

        /// <summary>
        /// An int passed through unchanged, with its flag forwarded next to it as a separate bool.
        /// </summary>
        public int CarrierFamilyMember
        {
            get => zkVariableAdminBlock.CarrierFamilyMember;
            set => zkVariableAdminBlock.CarrierFamilyMember = value;
        }

        public bool CarrierFamilyMemberSpecified
        {
            get => zkVariableAdminBlock.CarrierFamilyMemberSpecified;
            set => zkVariableAdminBlock.CarrierFamilyMemberSpecified = value;
        }

        /// <summary>
        /// Stored as a string, so the wrapper applies no digit or length rule to it.
        /// </summary>
        public string CarrierIdNumber
        {
            get => zkVariableAdminBlock.CarrierIdNumber;
            set => zkVariableAdminBlock.CarrierIdNumber = value;
        }

        public bool CarrierIdNumberSpecified
        {
            get => zkVariableAdminBlock.CarrierIdNumberSpecified;
            set => zkVariableAdminBlock.CarrierIdNumberSpecified = value;
        }

        public string CarrierInsurantNumber
        {
            get => zkVariableAdminBlock.CarrierInsurantNumber;
            set => zkVariableAdminBlock.CarrierInsurantNumber = value;
        }

        public bool CarrierInsurantNumberSpecified
        {
            get => zkVariableAdminBlock.CarrierInsurantNumberSpecified;
            set => zkVariableAdminBlock.CarrierInsurantNumberSpecified = value;
        }

        /// <summary>
        /// The native and Latin name forms are separate properties, each with its own flag, and the
        /// wrapper keeps no link between them.
        /// </summary>
        public string CarrierLastName
        {
            get => zkVariableAdminBlock.CarrierLastName;
            set => zkVariableAdminBlock.CarrierLastName = value;
        }

        public bool CarrierLastNameSpecified
        {
            get => zkVariableAdminBlock.CarrierLastNameSpecified;
            set => zkVariableAdminBlock.CarrierLastNameSpecified = value;
        }

        public string CarrierLastNameLatin
        {
            get => zkVariableAdminBlock.CarrierLastNameLatin;
            set => zkVariableAdminBlock.CarrierLastNameLatin = value;
        }

        public bool CarrierLastNameLatinSpecified
        {
            get => zkVariableAdminBlock.CarrierLastNameLatinSpecified;
            set => zkVariableAdminBlock.CarrierLastNameLatinSpecified = value;
        }

        public string CarrierFirstName
        {
            get => zkVariableAdminBlock.CarrierFirstName;
            set => zkVariableAdminBlock.CarrierFirstName = value;
        }

        public bool CarrierFirstNameSpecified
        {
            get => zkVariableAdminBlock.CarrierFirstNameSpecified;
            set => zkVariableAdminBlock.CarrierFirstNameSpecified = value;
        }

        public string CarrierFirstNameLatin
        {
            get => zkVariableAdminBlock.CarrierFirstNameLatin;
            set => zkVariableAdminBlock.CarrierFirstNameLatin = value;
        }

        public bool CarrierFirstNameLatinSpecified
        {
            get => zkVariableAdminBlock.CarrierFirstNameLatinSpecified;
            set => zkVariableAdminBlock.CarrierFirstNameLatinSpecified = value;
        }

        /// <summary>
        /// A DateTime passed through unchanged; unlike DateOfExpiry in the perso block, it has no
        /// Specified partner here.
        /// </summary>
        public DateTime InsuredFrom
        {
            get => zkVariableAdminBlock.InsuredFrom;
            set => zkVariableAdminBlock.InsuredFrom = value;
        }

        /// <summary>
        /// CountryCode and Country are forwarded separately, and this wrapper does not keep them
        /// consistent with each other.
        /// </summary>
        public string CountryCode
        {
            get => zkVariableAdminBlock.CountryCode;
            set => zkVariableAdminBlock.CountryCode = value;
        }

        public string Country
        {
            get => zkVariableAdminBlock.Country;
            set => zkVariableAdminBlock.Country = value;
        }

        /// <summary>
        /// A plain string forward with no flag, as is InsurerBranch after it.
        /// </summary>
        public string BookletIssuerCode
        {
            get => zkVariableAdminBlock.BookletIssuerCode;
            set => zkVariableAdminBlock.BookletIssuerCode = value;
        }

        public string InsurerBranch
        {
            get => zkVariableAdminBlock.InsurerBranch;
            set => zkVariableAdminBlock.InsurerBranch = value;
        }

        /// <summary>
        /// Unlike InsurerBranch, this member has a Specified flag.
        /// </summary>
        public string InsurerOffice
        {
            get => zkVariableAdminBlock.InsurerOffice;
            set => zkVariableAdminBlock.InsurerOffice = value;
        }

        public bool InsurerOfficeSpecified
        {
            get => zkVariableAdminBlock.InsurerOfficeSpecified;
            set => zkVariableAdminBlock.InsurerOfficeSpecified = value;
        }

        /// <summary>
        /// Of the Taxpayer members, Name and Residence have no flag, while Number, IdNumber and
        /// ActivityCode each have one.
        /// </summary>
        public string TaxpayerName
        {
            get => zkVariableAdminBlock.TaxpayerName;
            set => zkVariableAdminBlock.TaxpayerName = value;
        }

        public string TaxpayerResidence
        {
            get => zkVariableAdminBlock.TaxpayerResidence;
            set => zkVariableAdminBlock.TaxpayerResidence = value;
        }

        public string TaxpayerNumber
        {
            get => zkVariableAdminBlock.TaxpayerNumber;
            set => zkVariableAdminBlock.TaxpayerNumber = value;
        }

        public bool TaxpayerNumberSpecified
        {
            get => zkVariableAdminBlock.TaxpayerNumberSpecified;
            set => zkVariableAdminBlock.TaxpayerNumberSpecified = value;
        }

        public string TaxpayerIdNumber
        {
            get => zkVariableAdminBlock.TaxpayerIdNumber;
            set => zkVariableAdminBlock.TaxpayerIdNumber = value;
        }

        public bool TaxpayerIdNumberSpecified
        {
            get => zkVariableAdminBlock.TaxpayerIdNumberSpecified;
            set => zkVariableAdminBlock.TaxpayerIdNumberSpecified = value;
        }

        public string TaxpayerActivityCode
        {
            get => zkVariableAdminBlock.TaxpayerActivityCode;
            set => zkVariableAdminBlock.TaxpayerActivityCode = value;
        }

        public bool TaxpayerActivityCodeSpecified
        {
            get => zkVariableAdminBlock.TaxpayerActivityCodeSpecified;
            set => zkVariableAdminBlock.TaxpayerActivityCodeSpecified = value;
        }

        /// <summary>
        /// The last flagged pair; as with the others, writing the string here does not set its
        /// flag.
        /// </summary>
        public string ParticipationFreeBecause
        {
            get => zkVariableAdminBlock.ParticipationFreeBecause;
            set => zkVariableAdminBlock.ParticipationFreeBecause = value;
        }

        public bool ParticipationFreeBecauseSpecified
        {
            get => zkVariableAdminBlock.ParticipationFreeBecauseSpecified;
            set => zkVariableAdminBlock.ParticipationFreeBecauseSpecified = value;
        }
    }
}
