using TalreFen;
using Xunit;

public class AmountInWordsTests
{
    // The receipt and expense PDFs print the amount through these two.
    [Fact]
    public void ConvertMyword_SpellsLakhsAndThousands()
    {
        Assert.Equal("one lacs twenty three thousand four hundred fifty six Only /-",
            constNumtoLetter.ReduceWhitespace(constNumtoLetter.ConvertMyword(123456)).Trim());
        Assert.Equal("twenty", constNumtoLetter.ConvertMyword1(20).Trim());
    }
}
