/*
 * Validates the held string: a null or empty value passes, a non-empty one that AddressHelper.dji
 * rejects raises a ValidationException, and otherwise the same instance is returned for chaining.
 */
namespace SOLMERENRoster {
    internal sealed class RequiredText : SOLMERENRoster.StringValidator {
        
        public SOLMERENRoster.RequiredText Validate() {
            if ((string.IsNullOrEmpty(this.eek) != true)) {
                if ((SOLMERENRoster.AddressHelper.dji(this.eek) != true)) {
                    throw new SOLMERENRoster.ValidationException(SOLMERENRoster.MessageFormatter.FormatResourceMessage(Strings.atg(607516114), false, null));
                }
            }
            return this;
        }
    }
}
