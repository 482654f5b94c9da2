/// <summary>
/// Checks that the held int lies within an inclusive range, e.g. 5 passes for 1 to 10 while 11
/// throws a ValidationException naming the property and both bounds; it returns itself so checks
/// can be chained.
/// </summary>
internal sealed class IntRangeValidator :ValidatorBase<int>
{
   public IntRangeValidator ValidateRange (int interestedFrom, int interestedTo) {
      if (this.currentValue < interestedFrom || this.currentValue > interestedTo) {
         string msg = "{0} is expected to be between {1} and {2}";
         bool localize = false;
         string[] startWith = new string[3];

         startWith[0] = this.propertyName;
         startWith[1] = interestedFrom.ToString ();
         startWith[2] = interestedTo.ToString ();
         throw new ValidationException (MessageFormatter.FormatResourceMessage (msg, localize, startWith));
      }
      return this;
   }
}
