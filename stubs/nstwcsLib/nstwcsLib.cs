// Stand-in for the card middleware's COM library nstwcsLib: a health-insurance card reader is a
// device with its own driver, and neither is here. It stands in for a reader with a card in it.
// The environment variable KZO_CARD_FILE names a JSON file on this machine that says which reader
// there is ("Reader") and what the card holds (the four blocks, under their class names); with no
// such file there is no reader, and ListReaders gives null.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace nstwcsLib
{
    public class SmartCardService
    {
        public object ListReaders()
        {
            var card = Card.Read();
            return card?.Reader == null ? null : new[] { card.Reader };
        }
    }

    public class DocReadService
    {
        private Card card;

        /// <summary>
        /// Takes the card in the named reader; it stays taken, as it was read, until ReleaseCard.
        /// </summary>
        public void InitCard(string reader, int mode)
        {
            if (card != null) return;
            var read = Card.Read();
            if (read == null || read.Reader != reader)
                throw new InvalidOperationException("No card in reader " + reader);
            card = read;
        }

        public void ReleaseCard() => card = null;

        private Card Taken => card ?? throw new InvalidOperationException("The card is not initialised.");

        public ZKFixedPersoBlock ReadZKFixedPersoData() => Taken.ZKFixedPersoBlock;
        public ZKVariablePersoBlock ReadZKVariablePersoData() => Taken.ZKVariablePersoBlock;
        public ZKDocumentBlock ReadZKDocumentData() => Taken.ZKDocumentBlock;
        public ZKVariableAdminBlock ReadZKVariableAdminData() => Taken.ZKVariableAdminBlock;
    }

    internal class Card
    {
        public string Reader { get; set; }
        public ZKFixedPersoBlock ZKFixedPersoBlock { get; set; }
        public ZKVariablePersoBlock ZKVariablePersoBlock { get; set; }
        public ZKDocumentBlock ZKDocumentBlock { get; set; }
        public ZKVariableAdminBlock ZKVariableAdminBlock { get; set; }

        public static Card Read()
        {
            var file = Environment.GetEnvironmentVariable("KZO_CARD_FILE");
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            return JsonSerializer.Deserialize<Card>(File.ReadAllText(file));
        }
    }

    /// <summary>
    /// Load takes a block's values in from the object given, Store hands them out to it (a new
    /// block of the same kind when it is null); values pass by property name.
    /// </summary>
    public abstract class Block
    {
        public void Load(ref object pData) => Copy(pData, this);

        public void Store(ref object pData)
        {
            pData ??= Activator.CreateInstance(GetType());
            Copy(this, pData);
        }

        private static void Copy(object from, object to)
        {
            foreach (var target in to.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var source = from.GetType().GetProperty(target.Name);
                if (target.CanWrite && source != null && source.CanRead && source.PropertyType == target.PropertyType)
                    target.SetValue(to, source.GetValue(from));
            }
        }
    }

    public class ZKFixedPersoBlock : Block
    {
        public string InsurantNumber { get; set; }
        public string LastName { get; set; }
        public string LastNameLatin { get; set; }
        public string FirstName { get; set; }
        public string FirstNameLatin { get; set; }
        public DateTime DateOfBirth { get; set; }
    }

    public class ZKVariablePersoBlock : Block
    {
        public string CardID { get; set; }
        public DateTime DateOfIssue { get; set; }
        public DateTime DateOfExpiry { get; set; }
        public bool DateOfExpirySpecified { get; set; }
        public int Permanent { get; set; }
    }

    public class ZKDocumentBlock : Block
    {
        public string InsurerName { get; set; }
        public string InsurerID { get; set; }
        public string CardID { get; set; }
        public DateTime DateOfIssue { get; set; }
        public DateTime DateOfExpiry { get; set; }
        public string ChipSerialNumber { get; set; }
        public string PrintLanguage { get; set; }
    }

    public class ZKVariableAdminBlock : Block
    {
        public string CardID { get; set; }
        public string ParentName { get; set; }
        public bool ParentNameSpecified { get; set; }
        public string ParentNameLatin { get; set; }
        public bool ParentNameLatinSpecified { get; set; }
        public int Gender { get; set; }
        public string IDNumber { get; set; }
        public string Street { get; set; }
        public string PostNumber { get; set; }
        public bool PostNumberSpecified { get; set; }
        public string Municipality { get; set; }
        public string Place { get; set; }
        public string StreetCode { get; set; }
        public string Number { get; set; }
        public string Entrance { get; set; }
        public bool EntranceSpecified { get; set; }
        public string Apartment { get; set; }
        public bool ApartmentSpecified { get; set; }
        public string RZZOUserRegistrationNumber { get; set; }
        public string InsuranceBasisRZZOCode { get; set; }
        public string InsuranceBasisRZZO { get; set; }
        public string CarrierRelationship { get; set; }
        public bool CarrierRelationshipSpecified { get; set; }
        public int CarrierFamilyMember { get; set; }
        public bool CarrierFamilyMemberSpecified { get; set; }
        public string CarrierIdNumber { get; set; }
        public bool CarrierIdNumberSpecified { get; set; }
        public string CarrierInsurantNumber { get; set; }
        public bool CarrierInsurantNumberSpecified { get; set; }
        public string CarrierLastName { get; set; }
        public bool CarrierLastNameSpecified { get; set; }
        public string CarrierLastNameLatin { get; set; }
        public bool CarrierLastNameLatinSpecified { get; set; }
        public string CarrierFirstName { get; set; }
        public bool CarrierFirstNameSpecified { get; set; }
        public string CarrierFirstNameLatin { get; set; }
        public bool CarrierFirstNameLatinSpecified { get; set; }
        public DateTime InsuredFrom { get; set; }
        public string CountryCode { get; set; }
        public string Country { get; set; }
        public string BookletIssuerCode { get; set; }
        public string InsurerBranch { get; set; }
        public string InsurerOffice { get; set; }
        public bool InsurerOfficeSpecified { get; set; }
        public string TaxpayerName { get; set; }
        public string TaxpayerResidence { get; set; }
        public string TaxpayerNumber { get; set; }
        public bool TaxpayerNumberSpecified { get; set; }
        public string TaxpayerIdNumber { get; set; }
        public bool TaxpayerIdNumberSpecified { get; set; }
        public string TaxpayerActivityCode { get; set; }
        public bool TaxpayerActivityCodeSpecified { get; set; }
        public string ParticipationFreeBecause { get; set; }
        public bool ParticipationFreeBecauseSpecified { get; set; }
    }
}
