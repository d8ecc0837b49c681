// Stand-in for nstwcsLib (see nstwcsLib.cs): the block interfaces that the VFP_ wrappers implement.
using System;

namespace nstwcsLib
{
    public interface IZKFixedPersoBlock
    {
        void Load(ref object pData);
        string InsurantNumber { get; }
        string LastName { get; }
        string LastNameLatin { get; }
        string FirstName { get; }
        string FirstNameLatin { get; }
        DateTime DateOfBirth { get; }
    }

    public interface IZKVariablePersoBlock
    {
        void Load(ref object pData);
        void Store(ref object pData);
        string CardID { get; set; }
        DateTime DateOfIssue { get; set; }
        DateTime DateOfExpiry { get; set; }
        bool DateOfExpirySpecified { get; set; }
        int Permanent { get; set; }
    }

    public interface IZKDocumentBlock
    {
        void Load(ref object pData);
        string InsurerName { get; }
        string InsurerID { get; }
        string CardID { get; }
        DateTime DateOfIssue { get; }
        DateTime DateOfExpiry { get; }
        string ChipSerialNumber { get; }
        string PrintLanguage { get; }
    }

    public interface IZKVariableAdminBlock
    {
        void Load(ref object pData);
        void Store(ref object pData);
        string CardID { get; set; }
        string ParentName { get; set; }
        bool ParentNameSpecified { get; set; }
        string ParentNameLatin { get; set; }
        bool ParentNameLatinSpecified { get; set; }
        int Gender { get; set; }
        string IDNumber { get; set; }
        string Street { get; set; }
        string PostNumber { get; set; }
        bool PostNumberSpecified { get; set; }
        string Municipality { get; set; }
        string Place { get; set; }
        string StreetCode { get; set; }
        string Number { get; set; }
        string Entrance { get; set; }
        bool EntranceSpecified { get; set; }
        string Apartment { get; set; }
        bool ApartmentSpecified { get; set; }
        string RZZOUserRegistrationNumber { get; set; }
        string InsuranceBasisRZZOCode { get; set; }
        string InsuranceBasisRZZO { get; set; }
        string CarrierRelationship { get; set; }
        bool CarrierRelationshipSpecified { get; set; }
        int CarrierFamilyMember { get; set; }
        bool CarrierFamilyMemberSpecified { get; set; }
        string CarrierIdNumber { get; set; }
        bool CarrierIdNumberSpecified { get; set; }
        string CarrierInsurantNumber { get; set; }
        bool CarrierInsurantNumberSpecified { get; set; }
        string CarrierLastName { get; set; }
        bool CarrierLastNameSpecified { get; set; }
        string CarrierLastNameLatin { get; set; }
        bool CarrierLastNameLatinSpecified { get; set; }
        string CarrierFirstName { get; set; }
        bool CarrierFirstNameSpecified { get; set; }
        string CarrierFirstNameLatin { get; set; }
        bool CarrierFirstNameLatinSpecified { get; set; }
        DateTime InsuredFrom { get; set; }
        string CountryCode { get; set; }
        string Country { get; set; }
        string BookletIssuerCode { get; set; }
        string InsurerBranch { get; set; }
        string InsurerOffice { get; set; }
        bool InsurerOfficeSpecified { get; set; }
        string TaxpayerName { get; set; }
        string TaxpayerResidence { get; set; }
        string TaxpayerNumber { get; set; }
        bool TaxpayerNumberSpecified { get; set; }
        string TaxpayerIdNumber { get; set; }
        bool TaxpayerIdNumberSpecified { get; set; }
        string TaxpayerActivityCode { get; set; }
        bool TaxpayerActivityCodeSpecified { get; set; }
        string ParticipationFreeBecause { get; set; }
        bool ParticipationFreeBecauseSpecified { get; set; }
    }
}
