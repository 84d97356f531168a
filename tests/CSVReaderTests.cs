/*
 * Feeds CSVReader.Read small texts and checks the rows. Each row is keyed by the header, and
 * numbers come back as int or float. Quoted commas and doubled quotes survive, rows with an empty
 * first cell are dropped, CRLF line ends are accepted, and a header alone gives no rows.
 */
using Xunit;

public class CSVReaderTests
{
    [Fact]
    public void Read_KeysEachRowByTheHeader_KeepingQuotedCommasAndQuotes_SkippingRowsWithNoFirstCell()
    {
        var rows = CSVReader.Read("id,name,score\n1,\"Bob, Jr.\",3.5\n,skipped,2\n2,\"say \"\"hi\"\" now\",x");

        Assert.Equal(2, rows.Count);
        Assert.Equal(1, rows[0]["id"]);
        Assert.Equal("Bob, Jr.", rows[0]["name"]);
        Assert.Equal(3.5f, rows[0]["score"]);
        Assert.Equal("say \"hi\" now", rows[1]["name"]);
        Assert.Equal("x", rows[1]["score"]);
    }

    [Fact]
    public void Read_TripleQuoteClosingAField_KeepsTheQuoteBeforeTheEnd_AndAHeaderAloneGivesNoRows()
    {
        var rows = CSVReader.Read("id,line\r\n7,\"he said \"\"no\"\"\"");

        Assert.Equal("he said \"no\"", rows[0]["line"]);
        Assert.Empty(CSVReader.Read("id,line"));
    }
}
