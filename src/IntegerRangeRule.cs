/// <summary>
/// Range check for a named integer. EnsureInRange, and its alias Between, throw a DetailedException
/// naming the value and both bounds when it lies outside min..max inclusive. Otherwise they return
/// the same instance so checks can chain.
/// </summary>
sealed class IntegerRangeRule : LabeledValue<int>
{
    public IntegerRangeRule(int value, string key) : base(value, key)
    {
    }

    public IntegerRangeRule Between(int min, int max)
    {
        return EnsureInRange(min, max);
    }

    public IntegerRangeRule EnsureInRange( int min , int max)
    {
        if (this.value < min || this.value > max) {
            string detailString = ResourceStrings.GetString( 2000337085 );
            bool isLocalisable = false;
            string[] args = new string[3];
            args[0] = this.name;
            args[1] = min.ToString();
            args[2] = max.ToString();

            throw new DetailedException(LocalizedText.LookupText(detailString, isLocalisable, args));
        }
        //Returns itself.
        return this;
    }
}
