/*
 * Checks the JSON-backed list proxies. Each proxy loads from JSON text or from a file and behaves
 * as an editable list. Its items serialise back with ToJson, compare by value and print with
 * ToString. The per-customer list from GetObracunskaMesta writes through to that customer's own
 * data.
 */
using ZaltaFen.Model;
using ZaltaFen.Proxies;

public class ZaltaFenTests
{
    /// <summary>
    /// The second customer has no Mjesto and an empty list, which covers both missing and empty
    /// nested data.
    /// </summary>
    private const string KorisniciJson = """
        [ { "Id": 1, "Naziv": "Marko", "Mjesto": { "Id": 5, "Naziv": "Zagreb" },
            "ObracunskaMjesta": [ { "Id": 10, "Oznaka": "OM-1" }, { "Id": 11, "Oznaka": "OM-2" } ] },
          { "Id": 2, "Naziv": "Ivana", "ObracunskaMjesta": [] } ]
        """;

    /// <summary>
    /// Writes the JSON to a temporary file, runs the given file loader on it and deletes the file
    /// in finally, even if loading throws.
    /// </summary>
    private static T FromFile<T>(string json, Func<string, T> load)
    {
        var file = Path.GetTempFileName();
        try { File.WriteAllText(file, json); return load(file); }
        finally { File.Delete(file); }
    }

    [Fact]
    public void ListProxiesLoadAndEditAsLists()
    {
        var korisnici = Korisnici.InstanceFromJsonText(KorisniciJson);
        Assert.Equal(2, korisnici.Count);
        Assert.Equal("Zagreb", korisnici[0].Mjesto.Naziv);
        korisnici.Add(new Korisnik { Id = 3 });
        korisnici.RemoveAt(1);
        Assert.Equal(new int?[] { 1, 3 }, korisnici.Select(k => k.Id));
        Assert.Equal(2, FromFile(KorisniciJson, Korisnici.GetListFromJsonFile).Count);

        var mesta = FromFile("""[ { "Id": 1, "Naziv": "Split", "PostanskiBroj": "21000" } ]""", Mesta.GetListFromJsonFile);
        mesta[0] = new MjestoDto { Naziv = "Rijeka" };
        // Indexer assignment and Insert both work in place: Split is replaced by Rijeka, then Pula
        // goes in front.
        mesta.Insert(0, new MjestoDto { Naziv = "Pula" });
        Assert.Equal(new[] { "Pula", "Rijeka" }, mesta.Select(m => m.Naziv));
        Assert.Equal("Split", Mesta.InstanceFromJsonText("""[ { "Naziv": "Split" } ]""")[0].Naziv);

        var om = ObracunskaMesta.InstanceFromJsonText("""[ { "Id": 7, "Oznaka": "A" } ]""");
        Assert.Equal("A", om[0].Oznaka);
        Assert.Equal(7, FromFile("""[ { "Id": 7 } ]""", ObracunskaMesta.GetListFromJsonFile)[0].Id);

        var odvozi = OdvozOtpadaList.InstanceFromJsonText("""[ { "Barkod": "B1", "Vrijeme": "2024-03-05T07:30:00" } ]""");
        Assert.Equal(new DateTime(2024, 3, 5, 7, 30, 0), odvozi[0].Vrijeme);
        // Contains finds a freshly built instance only because OdvozOtpada compares by value
        // rather than by reference.
        Assert.Contains(new OdvozOtpada(barkod: "B1", ePC: null, oznaka: null, vanjskiErpIdSpremnika: null, vrstaOtpada: null, vrijeme: new DateTime(2024, 3, 5, 7, 30, 0)), odvozi);
        // JSON null yields a null list, not an empty one.
        Assert.Null(OdvozOtpadaList.InstanceFromJsonText("null"));
        Assert.Single(FromFile("""[ { "Barkod": "B2" } ]""", OdvozOtpadaList.GetListFromJsonFile));

        var spremnici = DodeljeniSpremnici.InstanceFromJsonText("""[ { "Id": 4, "Spremnik": { "Barkod": "S-4", "Zapremina": 120 } } ]""");
        Assert.Equal(120, spremnici[0].Spremnik.Zapremina);
        spremnici.Clear();
        Assert.Empty(spremnici);
        Assert.Equal("S-5", FromFile("""[ { "Spremnik": { "Barkod": "S-5" } } ]""", DodeljeniSpremnici.GetListFromJsonFile)[0].Spremnik.Barkod);
    }

    [Fact]
    public void ObracunskaMestaOfOneCustomerEditThatCustomer()
    {
        var korisnici = Korisnici.InstanceFromJsonText(KorisniciJson);
        // The returned list is a live view of the first customer's ObracunskaMjesta, so the add
        // and the edit below show up on the customer itself.
        var mjesta = korisnici.GetObracunskaMesta(0);
        Assert.Equal(new[] { "OM-1", "OM-2" }, mjesta.Select(m => m.Oznaka));
        mjesta.Add(new ObracunskoMjesto { Oznaka = "OM-3" });
        mjesta[0].Oznaka = "OM-1a";
        Assert.Equal(new[] { "OM-1a", "OM-2", "OM-3" }, korisnici[0].ObracunskaMjesta.Select(m => m.Oznaka));
        Assert.Empty(korisnici.GetObracunskaMesta(1));
        // Only two customers exist, so index 2 is out of range.
        Assert.Throws<ArgumentOutOfRangeException>(() => korisnici.GetObracunskaMesta(2));
    }

    [Fact]
    public void ToJsonReadsBackThroughTheProxiesAndToStringShowsValues()
    {
        var korisnik = new Korisnik
        {
            Id = 9, Naziv = "Đurđa", BrojPaketaVrecica = 2, Mjesto = new MjestoDto { Id = 1, Naziv = "Osijek" },
            ObracunskaMjesta = new List<ObracunskoMjesto> { new ObracunskoMjesto { Id = 3, Oznaka = "X", DatumOd = new DateTime(2024, 1, 1) } }
        };
        // ToJson writes a single object, so it is wrapped in brackets to reuse the list loader.
        var back = Korisnici.InstanceFromJsonText("[" + korisnik.ToJson() + "]")[0];
        Assert.Equal(korisnik.ToJson(), back.ToJson());
        Assert.Equal(new DateTime(2024, 1, 1), back.ObracunskaMjesta[0].DatumOd);
        // ToString prints each property as an indented name: value line, including the properties
        // of nested objects.
        Assert.Contains("  Naziv: Đurđa\n", korisnik.ToString());
        Assert.Contains("  Naziv: Osijek\n", korisnik.ToString());

        var odvoz = new OdvozOtpada(5, "E", "B", "O", new DateTime(2024, 2, 3, 4, 5, 6), "V", "papir", 8);
        var odvozBack = OdvozOtpadaList.InstanceFromJsonText("[" + odvoz.ToJson() + "]")[0];
        Assert.Equal(odvoz, odvozBack);
        // Equal objects must also give equal hash codes, or hashed collections would treat them as
        // different.
        Assert.Equal(odvoz.GetHashCode(), odvozBack.GetHashCode());
        odvozBack.VrstaOtpada = "staklo";
        // Changing a single property breaks equality, so Equals compares property values.
        Assert.NotEqual(odvoz, odvozBack);
        Assert.False(odvoz.Equals(null));
        Assert.Contains("  VrstaOtpada: papir\n", odvoz.ToString());

        var spremnik = new DodijeljeniSpremnik { Id = 1, Spremnik = new Spremnik { Barkod = "S", Zapremina = 240 } };
        Assert.Equal(240, DodeljeniSpremnici.InstanceFromJsonText("[" + spremnik.ToJson() + "]")[0].Spremnik.Zapremina);
        var mjesto = new MjestoDto { Naziv = "Zadar", PostanskiBroj = "23000" };
        Assert.Equal("23000", Mesta.InstanceFromJsonText("[" + mjesto.ToJson() + "]")[0].PostanskiBroj);
    }
}
