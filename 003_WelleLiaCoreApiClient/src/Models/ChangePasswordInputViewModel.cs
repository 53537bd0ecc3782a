namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Input for changing user password.
    /// </summary>
    public partial class ChangePasswordInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ChangePasswordInputViewModel
        /// class.
        /// </summary>
        public ChangePasswordInputViewModel()
        {
            // Both passwords stay null, so Validate fails until both are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ChangePasswordInputViewModel
        /// class.
        /// </summary>

        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New password</param>
        public ChangePasswordInputViewModel(string oldPassword, string newPassword)
        {
            // Stored as plain strings in this object. No hashing or comparison is done here.
            OldPassword = oldPassword;
            NewPassword = newPassword;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets old password
        /// </summary>
        [JsonProperty(PropertyName = "oldPassword")]
        public string OldPassword { get; set; }

        /// <summary>
        /// Gets or sets new password
        /// </summary>
        [JsonProperty(PropertyName = "newPassword")]
        public string NewPassword { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Old password is checked first, so a missing new password is reported only when the
            // old one is present.
            if (OldPassword == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "OldPassword");
            }
            // An empty string passes. Only null is rejected.
            if (NewPassword == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "NewPassword");
            }
        }
    }
}
