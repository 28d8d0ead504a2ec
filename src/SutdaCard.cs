/// <summary>
/// Card with a month, a pattern and an open flag; both Equals overloads compare only month and
/// pattern, so isOpened is ignored.
/// </summary>
public class SutdaCard
{
    public int month;
    public int pattern;
    public bool isOpened;       // 오픈한 카드인지 체크

    public bool Equals(SutdaCard card)
    {
        return (this.month == card.month && this.pattern == card.pattern);
    }

    public bool Equals(Card card)
    {
        return (this.month == card.month && this.pattern == card.pattern);
    }

    public override string ToString()
    {
        return string.Format("[{0}, {1}] | {2}", month, pattern, isOpened);
    }
}
