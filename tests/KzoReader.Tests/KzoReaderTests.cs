/*
 * Tests for KzoReaderProxy where the card is a JSON file whose path is passed in the KZO_CARD_FILE
 * environment variable. The constructor sets that variable before any read, and PutCard overwrites
 * the file with a card carrying a chosen last name. The proxy comes from GetInstance and keeps its
 * card across calls, so Dispose calls Reset, clears the variable and deletes the file. That leaves
 * no cached card for the next test.
 */
using KzoReader;

public class KzoReaderTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file right away; PutCard replaces its content.
    /// </summary>
    private readonly string cardFile = Path.GetTempFileName();

    public KzoReaderTests() => Environment.SetEnvironmentVariable("KZO_CARD_FILE", cardFile);

    public void Dispose()
    {
        KzoReaderProxy.GetInstance().Reset();
        Environment.SetEnvironmentVariable("KZO_CARD_FILE", null);
        File.Delete(cardFile);
    }

    /// <summary>
    /// The `$$` raw string keeps single braces literal for the JSON and makes `{{lastName}}` the
    /// only interpolation hole.
    /// </summary>
    private void PutCard(string lastName) => File.WriteAllText(cardFile, $$"""
        {
          "Reader": "Citac 0",
          "ZKFixedPersoBlock": { "InsurantNumber": "12345678901", "LastName": "{{lastName}}", "FirstName": "Ана", "FirstNameLatin": "Ana", "DateOfBirth": "1980-05-17T00:00:00" },
          "ZKVariablePersoBlock": { "CardID": "K1", "DateOfExpiry": "2030-01-31T00:00:00", "DateOfExpirySpecified": true, "Permanent": 1 },
          "ZKDocumentBlock": { "InsurerName": "RFZO", "InsurerID": "01", "CardID": "K1", "ChipSerialNumber": "C-77", "PrintLanguage": "sr" },
          "ZKVariableAdminBlock": { "CardID": "K1", "Gender": 2, "Street": "Glavna", "PostNumber": "11000", "PostNumberSpecified": true, "InsuredFrom": "2001-02-03T00:00:00" }
        }
        """);

    [Fact]
    public void ReadDataReturnsTheCardsBlocks()
    {
        PutCard("Петровић");
        CardData data = KzoReaderProxy.GetInstance().ReadData();
        Assert.Equal("12345678901", data.ZkFixedPersoBlock.InsurantNumber);
        Assert.Equal("Петровић", data.ZkFixedPersoBlock.LastName);
        // The ISO date-time text in the JSON comes back as a DateTime with no time part.
        Assert.Equal(new DateTime(1980, 5, 17), data.ZkFixedPersoBlock.DateOfBirth);
        Assert.True(data.ZkVariablePersoBlock.DateOfExpirySpecified);
        Assert.Equal(1, data.ZkVariablePersoBlock.Permanent);
        Assert.Equal("C-77", data.ZkDocumentBlock.ChipSerialNumber);
        Assert.Equal("11000", data.ZkVariableAdminBlock.PostNumber);
        Assert.Equal(2, data.ZkVariableAdminBlock.Gender);
    }

    [Fact]
    public void ReadDataWithNoReaderGivesNull()
    {
        // With the variable cleared there is no reader, and ReadData is expected to return null
        // rather than throw.
        Environment.SetEnvironmentVariable("KZO_CARD_FILE", null);
        Assert.Null(KzoReaderProxy.GetInstance().ReadData());
    }

    [Fact]
    public void ResetReleasesTheCardAndTheNextReadIsFresh()
    {
        PutCard("Prvi");
        var reader = KzoReaderProxy.GetInstance();
        Assert.Equal("Prvi", reader.ReadData().ZkFixedPersoBlock.LastName);
        PutCard("Drugi");
        // The file now says "Drugi", but the same reader still returns "Prvi": the first card read
        // is kept until Reset.
        Assert.Equal("Prvi", reader.ReadData().ZkFixedPersoBlock.LastName);
        reader.Reset();
        Assert.Equal("Drugi", reader.ReadData().ZkFixedPersoBlock.LastName);
    }

    [Fact]
    public void VariableBlocksStoreAndLoadTheirValues()
    {
        PutCard("Petrović");
        var data = KzoReaderProxy.GetInstance().ReadData();
        data.ZkVariablePersoBlock.CardID = "K2";
        data.ZkVariablePersoBlock.DateOfIssue = new DateTime(2024, 1, 2);
        data.ZkVariableAdminBlock.Street = "Nova";
        data.ZkVariableAdminBlock.ApartmentSpecified = true;
        // Store fills a caller-held object starting from null, and Load on another CardData copies
        // those values back.
        object perso = null, admin = null;
        data.ZkVariablePersoBlock.Store(ref perso);
        data.ZkVariableAdminBlock.Store(ref admin);

        KzoReaderProxy.GetInstance().Reset();
        var fresh = KzoReaderProxy.GetInstance().ReadData();
        // The re-read card shows K1 from the file, so the edits made before Store never reached
        // the card.
        Assert.Equal("K1", fresh.ZkVariablePersoBlock.CardID);
        fresh.ZkVariablePersoBlock.Load(ref perso);
        fresh.ZkVariableAdminBlock.Load(ref admin);
        Assert.Equal("K2", fresh.ZkVariablePersoBlock.CardID);
        Assert.Equal(new DateTime(2024, 1, 2), fresh.ZkVariablePersoBlock.DateOfIssue);
        Assert.Equal("Nova", fresh.ZkVariableAdminBlock.Street);
        Assert.True(fresh.ZkVariableAdminBlock.ApartmentSpecified);
        // PostNumber was not edited before Store, so after Load it still holds the card's 11000.
        Assert.Equal("11000", fresh.ZkVariableAdminBlock.PostNumber);
    }
}
