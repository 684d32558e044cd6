/*
 * Keeps a few user preferences and per-dialog "shown" flags in the platform key-value store, and
 * serves localized UI text from embedded resources. Settings reads and writes that store on every
 * property access, using fixed string keys; it stores the calendar order enum as an int and
 * derives its week and day directions from it. Dialog flags use each Guid's default string form as
 * the key, so marking, checking and resetting only agree while all three format IDs the same way.
 * Strings builds one shared ResourceManager on first use and passes one static culture override to
 * every lookup. DynamicResource adds a settable Key and a parameterless constructor.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms.Internals;

using Plugin.Settings;
using Plugin.Settings.Abstractions;

using Microsoft.AppCenter.Analytics;

using CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.Resources
{
    /// <summary>
    /// Needs a parameterless constructor, so the base is built with a null key. The usable key is
    /// this class's own settable Key property, which is separate from the one passed to the base.
    /// </summary>
    public class DynamicResource : Xamarin.Forms.Internals.DynamicResource
	{
		/// <summary>
		/// Because this property hides the base Key rather than overriding it, the value a caller
		/// sees depends on the reference's static type. Through this type it is the assigned value;
		/// through the base type it stays the null passed in the constructor.
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// The parameterless constructor allows object-initializer creation such as new
		/// DynamicResource { Key = "x" }, where Key is assigned only after the base constructor has
		/// already run with null.
		/// </summary>
		public DynamicResource() : base(null)
		{
		}
	}

	/// <summary>
	/// Thin wrapper over the platform key-value store. Every getter reads the store and every
	/// setter writes it straight away, and nothing is held in fields.
	/// </summary>
	public class Settings : Models.Model
	{
		/// <summary>
		/// CrossSettings.Current is fetched again on each use rather than stored.
		/// </summary>
		private static ISettings me => CrossSettings.Current;

		/// <summary>
		/// The literal "GoToLatestTestOnStartup" is the storage key, and the getter and setter both
		/// use it. Renaming the property leaves stored data intact. Changing the literal in only
		/// one accessor would make writes invisible to reads, and changing it in both drops every
		/// user back to the false default.
		/// </summary>
		public bool GoToLatestTestOnStartup
		{
			// Missing key means false, so on a fresh install the app does not jump to the latest
			// test.
			get { return me.GetValueOrDefault("GoToLatestTestOnStartup", false); }
			// The setter does nothing but write to the store, so the getter returns this value on
			// the next read. Once the key exists, the false default no longer applies.
			set { me.AddOrUpdateValue("GoToLatestTestOnStartup", value); }
		}

		/// <summary>
		/// With the default order, both derived flags below are true, because
		/// WeeksDescending_DaysDescending appears in both checks. The enum is persisted by number,
		/// so renumbering or reordering its members changes which member an already-stored value
		/// reads back as.
		/// </summary>
		public Calendar.CalendarOrder CalendarOrder
		{
			// Stored as an int. An absent key gives WeeksDescending_DaysDescending. An int that matches
			// no member still casts without error and gives an undefined enum value, which then
			// counts as neither days-descending nor weeks-descending below.
			get { return (Calendar.CalendarOrder)me.GetValueOrDefault("CalendarOrder", (int)Calendar.CalendarOrder.WeeksDescending_DaysDescending); }
			// The cast stores the member's int, so an undefined enum value is written as is and
			// read back unchanged. Example: writing WeeksAscending_DaysDescending makes
			// CalendarOrderHasDaysDescending true and CalendarOrderHasWeeksDescending false on the
			// next read. Any value not named in either check gives false for both.
			set { me.AddOrUpdateValue("CalendarOrder", (int)value); }
		}

		/// <summary>
		/// Derived from the stored order and read from the store again on each call. True for the
		/// two members whose day order is descending.
		/// </summary>
		public bool CalendarOrderHasDaysDescending => CalendarOrder == Calendar.CalendarOrder.WeeksAscending_DaysDescending || CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysDescending;

		/// <summary>
		/// The same pattern as above, but for the week part of the order.
		/// </summary>
		public bool CalendarOrderHasWeeksDescending => CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysAscending || CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysDescending;

		/// <summary>
		/// The dialog flag key is the Guid's string form. It lives in the same store as the named
		/// settings above, so Guid strings and setting names must never collide.
		/// </summary>
		internal void SetDialogShown(Guid dialogID) => me.AddOrUpdateValue(dialogID.ToString(), true);

		/// <summary>
		/// Any dialog never marked counts as not shown, so new dialog IDs show once by default.
		/// </summary>
		internal bool IsDialogShown(Guid dialogID) => me.GetValueOrDefault(dialogID.ToString(), false);

		/// <summary>
		/// With no IDs this returns true, because All is true for an empty sequence. A null array
		/// throws ArgumentNullException.
		/// </summary>
		internal bool AllDialogsShown(params Guid[] dialogIDs) => dialogIDs.All(x => IsDialogShown(x));

		/// <summary>
		/// Writes false rather than removing the keys. Only IDs in RemovableDialog.AllIDs and
		/// Tutorial.AllIDs are reset, so any other dialog flag keeps its value.
		/// </summary>
		internal void ResetRemovableDialogs()
		{
			// SetDialogShown, IsDialogShown and this reset all build keys with the parameterless
			// Guid.ToString(), so the keys written here match the ones the other two use. Using a
			// different format in any one place would make its keys miss. Writes happen one at a
			// time, so if one throws, the IDs already visited stay reset. An ID that is in both
			// collections is simply written false twice.
			foreach (var dialogID in RemovableDialog.AllIDs) me.AddOrUpdateValue(dialogID.ToString(), false);
			// Tutorials are cleared along with removable dialogs, so "reset tutorials" makes both
			// kinds show again.
			foreach (var dialogID in Tutorial.AllIDs) me.AddOrUpdateValue(dialogID.ToString(), false);
		}
	}


/// <summary>
/// Generated from the .resx file by StronglyTypedResourceBuilder. Hand edits are lost when the file
/// is regenerated, so change the resource file instead.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings {
    
    /// <summary>
    /// Created lazily on first use of ResourceManager and kept for the rest of the process.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// Null until set. A null culture makes GetString use the thread's CurrentUICulture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    /// The constructor is internal and empty, and every member is static, so no instance is ever
    /// needed; each string is read directly through the static properties.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Strings() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager {
        // Every string property calls this getter, so after the first call each read costs only
        // the null check and a field load.
        get {
            // There is no lock, so two threads reading at the same time may each build a manager.
            // The last assignment is the one kept.
            if (object.ReferenceEquals(resourceMan, null)) {
                // This manifest name must match the embedded resource's namespace plus file name.
                // If the .resx moves or the default namespace changes, every lookup fails at run
                // time.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalroLio.Bradarex.Library.Resources.Strings", typeof(Strings).Assembly);
                // The manager is built into a local and then stored with a single reference
                // assignment, so the field goes from null to the new manager in one step per
                // creation.
                resourceMan = temp;
            }
            // Both paths end here, so callers always get a non-null manager. The constructor above
            // does not check whether the named resources exist. A wrong manifest name therefore
            // shows up only later, as a MissingManifestResourceException from GetString, not here.
            return resourceMan;
        }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture {
        // Setting this affects every property below from then on, for all threads, because the
        // field is static.
        get {
            // Returns only the override and never the thread's culture, so a null result means
            // lookups currently follow CurrentUICulture.
            return resourceCulture;
        }
        set {
            // There is no validation and no change event. The next property read uses the new
            // culture, while strings already returned keep their old language. Assigning null goes
            // back to following the thread.
            resourceCulture = value;
        }
    }
    
    /// <summary>
    /// Each property looks up its key on every read with no caching of the string, so a change to
    /// Culture is picked up straight away. GetString returns null for a key that is missing in
    /// every culture.
    /// </summary>
    public static string about_copyright {
        get {
            // The first string read anywhere goes through ResourceManager and creates the manager.
            // Every property passes the same static resourceCulture, so they all share one culture
            // choice.
            return ResourceManager.GetString("about_copyright", resourceCulture);
        }
    }
    
    /// <summary>
    /// Every property below has this same shape. Its key literal must equal the resource name
    /// exactly, because GetString matches names case-sensitively unless the manager's IgnoreCase is
    /// set, and this class never sets it.
    /// </summary>
    public static string about_credits_cooperation {
        get {
            return ResourceManager.GetString("about_credits_cooperation", resourceCulture);
        }
    }
    
    /// <summary>
    /// A key that extends another, as this one extends about_credits_cooperation, is a separate
    /// entry. Lookup never matches on a prefix, so a missing longer key gives null rather than the
    /// shorter key's text.
    /// </summary>
    public static string about_credits_cooperation_redactie {
        get {
            return ResourceManager.GetString("about_credits_cooperation_redactie", resourceCulture);
        }
    }
    
    public static string about_credits_developer {
        get {
            return ResourceManager.GetString("about_credits_developer", resourceCulture);
        }
    }
    
    public static string about_credits_initiative {
        get {
            return ResourceManager.GetString("about_credits_initiative", resourceCulture);
        }
    }
    
    public static string about_credits_sponsored {
        get {
            return ResourceManager.GetString("about_credits_sponsored", resourceCulture);
        }
    }
    
    public static string about_title {
        get {
            return ResourceManager.GetString("about_title", resourceCulture);
        }
    }
    
    public static string about_version {
        get {
            return ResourceManager.GetString("about_version", resourceCulture);
        }
    }
    
    /// <summary>
    /// Repeated reads return equal text as long as Culture and the thread's UI culture stay the
    /// same. Nothing is cached here, so each read repeats the lookup.
    /// </summary>
    public static string button_back {
        get {
            return ResourceManager.GetString("button_back", resourceCulture);
        }
    }
    
    public static string button_cancel {
        get {
            return ResourceManager.GetString("button_cancel", resourceCulture);
        }
    }
    
    public static string button_exit {
        get {
            return ResourceManager.GetString("button_exit", resourceCulture);
        }
    }
    
    public static string button_no {
        get {
            return ResourceManager.GetString("button_no", resourceCulture);
        }
    }
    
    public static string button_ok {
        get {
            return ResourceManager.GetString("button_ok", resourceCulture);
        }
    }
    
    public static string button_retry {
        get {
            return ResourceManager.GetString("button_retry", resourceCulture);
        }
    }
    
    public static string button_yes {
        get {
            return ResourceManager.GetString("button_yes", resourceCulture);
        }
    }
    
    /// <summary>
    /// This is a separate entry from button_back, so changing the text of one does not change the
    /// other.
    /// </summary>
    public static string calendar_back_button {
        get {
            return ResourceManager.GetString("calendar_back_button", resourceCulture);
        }
    }
    
    public static string calendar_empty {
        get {
            return ResourceManager.GetString("calendar_empty", resourceCulture);
        }
    }
    
    public static string calendar_title {
        get {
            return ResourceManager.GetString("calendar_title", resourceCulture);
        }
    }
    
    public static string contact_intro {
        get {
            return ResourceManager.GetString("contact_intro", resourceCulture);
        }
    }
    
    public static string contact_title {
        get {
            return ResourceManager.GetString("contact_title", resourceCulture);
        }
    }
    
    public static string contact_website_button {
        get {
            return ResourceManager.GetString("contact_website_button", resourceCulture);
        }
    }
    
    public static string contact_website_explanation {
        get {
            return ResourceManager.GetString("contact_website_explanation", resourceCulture);
        }
    }
    
    /// <summary>
    /// Used as a singular and plural pair: days_1 for a count of one, and days_n otherwise.
    /// </summary>
    public static string days_1 {
        get {
            return ResourceManager.GetString("days_1", resourceCulture);
        }
    }
    
    /// <summary>
    /// No count is taken here, so the caller picks the key. By the pair rule above, a count of 0 or
    /// 2 both take days_n.
    /// </summary>
    public static string days_n {
        get {
            return ResourceManager.GetString("days_n", resourceCulture);
        }
    }
    
    /// <summary>
    /// If a caller uses one of these values as a format string, a missing key makes it null, and
    /// string.Format then throws ArgumentNullException instead of showing empty text.
    /// </summary>
    public static string dialog_answers_incomplete_content {
        get {
            return ResourceManager.GetString("dialog_answers_incomplete_content", resourceCulture);
        }
    }
    
    public static string dialog_autologin_failed_content {
        get {
            return ResourceManager.GetString("dialog_autologin_failed_content", resourceCulture);
        }
    }
    
    public static string dialog_autologin_failed_title {
        get {
            return ResourceManager.GetString("dialog_autologin_failed_title", resourceCulture);
        }
    }
    
    public static string dialog_changelevel_title {
        get {
            return ResourceManager.GetString("dialog_changelevel_title", resourceCulture);
        }
    }
    
    public static string dialog_confirmation_title {
        get {
            return ResourceManager.GetString("dialog_confirmation_title", resourceCulture);
        }
    }
    
    public static string dialog_do_not_show_again {
        get {
            return ResourceManager.GetString("dialog_do_not_show_again", resourceCulture);
        }
    }
    
    public static string dialog_do_test_content_done {
        get {
            return ResourceManager.GetString("dialog_do_test_content_done", resourceCulture);
        }
    }
    
    public static string dialog_do_test_title {
        get {
            return ResourceManager.GetString("dialog_do_test_title", resourceCulture);
        }
    }
    
    public static string dialog_error_title {
        get {
            return ResourceManager.GetString("dialog_error_title", resourceCulture);
        }
    }
    
    public static string dialog_exit_results_content {
        get {
            return ResourceManager.GetString("dialog_exit_results_content", resourceCulture);
        }
    }
    
    public static string dialog_exit_results_title {
        get {
            return ResourceManager.GetString("dialog_exit_results_title", resourceCulture);
        }
    }
    
    public static string dialog_exit_score_content {
        get {
            return ResourceManager.GetString("dialog_exit_score_content", resourceCulture);
        }
    }
    
    public static string dialog_exit_score_title {
        get {
            return ResourceManager.GetString("dialog_exit_score_title", resourceCulture);
        }
    }
    
    public static string dialog_exit_test_content {
        get {
            return ResourceManager.GetString("dialog_exit_test_content", resourceCulture);
        }
    }
    
    public static string dialog_exit_test_title {
        get {
            return ResourceManager.GetString("dialog_exit_test_title", resourceCulture);
        }
    }
    
    public static string dialog_login_no_email {
        get {
            return ResourceManager.GetString("dialog_login_no_email", resourceCulture);
        }
    }
    
    public static string dialog_login_no_password {
        get {
            return ResourceManager.GetString("dialog_login_no_password", resourceCulture);
        }
    }
    
    public static string dialog_logout_content {
        get {
            return ResourceManager.GetString("dialog_logout_content", resourceCulture);
        }
    }
    
    public static string dialog_logout_title {
        get {
            return ResourceManager.GetString("dialog_logout_title", resourceCulture);
        }
    }
    
    public static string dialog_register_success_title {
        get {
            return ResourceManager.GetString("dialog_register_success_title", resourceCulture);
        }
    }
    
    public static string dialog_reset_tutorials_content {
        get {
            return ResourceManager.GetString("dialog_reset_tutorials_content", resourceCulture);
        }
    }
    
    public static string dialog_reset_tutorials_title {
        get {
            return ResourceManager.GetString("dialog_reset_tutorials_title", resourceCulture);
        }
    }
    
    public static string dialog_send_answers_content {
        get {
            return ResourceManager.GetString("dialog_send_answers_content", resourceCulture);
        }
    }
    
    public static string dialog_send_answers_title {
        get {
            return ResourceManager.GetString("dialog_send_answers_title", resourceCulture);
        }
    }
    
    public static string dialog_warning_title {
        get {
            return ResourceManager.GetString("dialog_warning_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// Properties are sorted by ordinal string order, so error_10 comes before error_2. The
    /// numbering has gaps, and a lookup for a number with no key yields no property.
    /// </summary>
    public static string error_1 {
        get {
            return ResourceManager.GetString("error_1", resourceCulture);
        }
    }
    
    /// <summary>
    /// Ordinal comparison goes character by character. At the first digit, '1' (0x31) is less than
    /// '2' (0x32), so error_10 and error_11 land before error_2. This class has no error_8 or
    /// error_9 property.
    /// </summary>
    public static string error_10 {
        get {
            return ResourceManager.GetString("error_10", resourceCulture);
        }
    }
    
    public static string error_11 {
        get {
            return ResourceManager.GetString("error_11", resourceCulture);
        }
    }
    
    /// <summary>
    /// There is no error_12 property, so the list goes straight from error_11 to error_13.
    /// </summary>
    public static string error_13 {
        get {
            return ResourceManager.GetString("error_13", resourceCulture);
        }
    }
    
    public static string error_14 {
        get {
            return ResourceManager.GetString("error_14", resourceCulture);
        }
    }
    
    public static string error_15 {
        get {
            return ResourceManager.GetString("error_15", resourceCulture);
        }
    }
    
    public static string error_16 {
        get {
            return ResourceManager.GetString("error_16", resourceCulture);
        }
    }
    
    public static string error_17 {
        get {
            return ResourceManager.GetString("error_17", resourceCulture);
        }
    }
    
    public static string error_18 {
        get {
            return ResourceManager.GetString("error_18", resourceCulture);
        }
    }
    
    public static string error_19 {
        get {
            return ResourceManager.GetString("error_19", resourceCulture);
        }
    }
    
    /// <summary>
    /// Nothing here maps a number to a property. Code that turns a numeric code into text needs its
    /// own switch or key building, and a built key such as error_12 has no property in this class.
    /// </summary>
    public static string error_2 {
        get {
            return ResourceManager.GetString("error_2", resourceCulture);
        }
    }
    
    public static string error_20 {
        get {
            return ResourceManager.GetString("error_20", resourceCulture);
        }
    }
    
    public static string error_21 {
        get {
            return ResourceManager.GetString("error_21", resourceCulture);
        }
    }
    
    public static string error_22 {
        get {
            return ResourceManager.GetString("error_22", resourceCulture);
        }
    }
    
    public static string error_23 {
        get {
            return ResourceManager.GetString("error_23", resourceCulture);
        }
    }
    
    public static string error_24 {
        get {
            return ResourceManager.GetString("error_24", resourceCulture);
        }
    }
    
    public static string error_25 {
        get {
            return ResourceManager.GetString("error_25", resourceCulture);
        }
    }
    
    public static string error_3 {
        get {
            return ResourceManager.GetString("error_3", resourceCulture);
        }
    }
    
    public static string error_4 {
        get {
            return ResourceManager.GetString("error_4", resourceCulture);
        }
    }
    
    public static string error_5 {
        get {
            return ResourceManager.GetString("error_5", resourceCulture);
        }
    }
    
    public static string error_6 {
        get {
            return ResourceManager.GetString("error_6", resourceCulture);
        }
    }
    
    public static string error_7 {
        get {
            return ResourceManager.GetString("error_7", resourceCulture);
        }
    }
    
    /// <summary>
    /// Named error keys come after every numbered one because, after the shared error_ prefix, a
    /// letter such as 'c' (0x63) sorts after every digit (0x30 to 0x39).
    /// </summary>
    public static string error_calendar {
        get {
            return ResourceManager.GetString("error_calendar", resourceCulture);
        }
    }
    
    public static string error_connection {
        get {
            return ResourceManager.GetString("error_connection", resourceCulture);
        }
    }
    
    /// <summary>
    /// This key has no prefix. It sorts after the error_ keys because 'e' is less than 'l', and
    /// before loading_ because at the second character 'e' is less than 'o'.
    /// </summary>
    public static string level {
        get {
            return ResourceManager.GetString("level", resourceCulture);
        }
    }
    
    public static string loading_changeemail {
        get {
            return ResourceManager.GetString("loading_changeemail", resourceCulture);
        }
    }
    
    public static string loading_changelevel {
        get {
            return ResourceManager.GetString("loading_changelevel", resourceCulture);
        }
    }
    
    public static string loading_changename {
        get {
            return ResourceManager.GetString("loading_changename", resourceCulture);
        }
    }
    
    public static string loading_changepassword {
        get {
            return ResourceManager.GetString("loading_changepassword", resourceCulture);
        }
    }
    
    public static string loading_general {
        get {
            return ResourceManager.GetString("loading_general", resourceCulture);
        }
    }
    
    public static string loading_login {
        get {
            return ResourceManager.GetString("loading_login", resourceCulture);
        }
    }
    
    public static string loading_register {
        get {
            return ResourceManager.GetString("loading_register", resourceCulture);
        }
    }
    
    /// <summary>
    /// loading_register sorts before this key because, in ordinal order, a string that is a prefix
    /// of another comes first.
    /// </summary>
    public static string loading_register_form {
        get {
            return ResourceManager.GetString("loading_register_form", resourceCulture);
        }
    }
    
    public static string loading_results {
        get {
            return ResourceManager.GetString("loading_results", resourceCulture);
        }
    }
    
    public static string loading_test {
        get {
            return ResourceManager.GetString("loading_test", resourceCulture);
        }
    }
    
    public static string loading_test_dates {
        get {
            return ResourceManager.GetString("loading_test_dates", resourceCulture);
        }
    }
    
    public static string login_button_login {
        get {
            return ResourceManager.GetString("login_button_login", resourceCulture);
        }
    }
    
    public static string login_email_hint {
        get {
            return ResourceManager.GetString("login_email_hint", resourceCulture);
        }
    }
    
    public static string login_link_forgotpassword {
        get {
            return ResourceManager.GetString("login_link_forgotpassword", resourceCulture);
        }
    }
    
    public static string login_link_register {
        get {
            return ResourceManager.GetString("login_link_register", resourceCulture);
        }
    }
    
    public static string login_password_hint {
        get {
            return ResourceManager.GetString("login_password_hint", resourceCulture);
        }
    }
    
    public static string menu_about {
        get {
            return ResourceManager.GetString("menu_about", resourceCulture);
        }
    }
    
    public static string menu_calendar {
        get {
            return ResourceManager.GetString("menu_calendar", resourceCulture);
        }
    }
    
    public static string menu_feedback {
        get {
            return ResourceManager.GetString("menu_feedback", resourceCulture);
        }
    }
    
    public static string menu_groups {
        get {
            return ResourceManager.GetString("menu_groups", resourceCulture);
        }
    }
    
    public static string menu_logout {
        get {
            return ResourceManager.GetString("menu_logout", resourceCulture);
        }
    }
    
    public static string menu_score {
        get {
            return ResourceManager.GetString("menu_score", resourceCulture);
        }
    }
    
    public static string menu_settings {
        get {
            return ResourceManager.GetString("menu_settings", resourceCulture);
        }
    }
    
    public static string menu_title {
        get {
            return ResourceManager.GetString("menu_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// Sorted the same way as the error keys, so message_10 comes before message_2.
    /// </summary>
    public static string message_1 {
        get {
            return ResourceManager.GetString("message_1", resourceCulture);
        }
    }
    
    public static string message_10 {
        get {
            return ResourceManager.GetString("message_10", resourceCulture);
        }
    }
    
    /// <summary>
    /// There is no message_11 property, so message_12 comes right after message_10.
    /// </summary>
    public static string message_12 {
        get {
            return ResourceManager.GetString("message_12", resourceCulture);
        }
    }
    
    public static string message_13 {
        get {
            return ResourceManager.GetString("message_13", resourceCulture);
        }
    }
    
    public static string message_2 {
        get {
            return ResourceManager.GetString("message_2", resourceCulture);
        }
    }
    
    public static string message_3 {
        get {
            return ResourceManager.GetString("message_3", resourceCulture);
        }
    }
    
    public static string message_4 {
        get {
            return ResourceManager.GetString("message_4", resourceCulture);
        }
    }
    
    public static string message_5 {
        get {
            return ResourceManager.GetString("message_5", resourceCulture);
        }
    }
    
    public static string message_6 {
        get {
            return ResourceManager.GetString("message_6", resourceCulture);
        }
    }
    
    public static string message_7 {
        get {
            return ResourceManager.GetString("message_7", resourceCulture);
        }
    }
    
    public static string message_8 {
        get {
            return ResourceManager.GetString("message_8", resourceCulture);
        }
    }
    
    public static string message_9 {
        get {
            return ResourceManager.GetString("message_9", resourceCulture);
        }
    }
    
    /// <summary>
    /// Although its name ends in "message", this key stands apart from the message_ keys. It sorts
    /// after all of them because 'n' follows 'm'.
    /// </summary>
    public static string no_test_message {
        get {
            return ResourceManager.GetString("no_test_message", resourceCulture);
        }
    }
    
    public static string question_open_title {
        get {
            return ResourceManager.GetString("question_open_title", resourceCulture);
        }
    }
    
    public static string question_title_with_number {
        get {
            return ResourceManager.GetString("question_title_with_number", resourceCulture);
        }
    }
    
    public static string result_button_explanation {
        get {
            return ResourceManager.GetString("result_button_explanation", resourceCulture);
        }
    }
    
    public static string result_button_scoreprogress {
        get {
            return ResourceManager.GetString("result_button_scoreprogress", resourceCulture);
        }
    }
    
    public static string result_button_share {
        get {
            return ResourceManager.GetString("result_button_share", resourceCulture);
        }
    }
    
    public static string result_title {
        get {
            return ResourceManager.GetString("result_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// The result_ keys come before the results_ keys because at the seventh character '_' (0x5F)
    /// is less than 's' (0x73). The two prefixes are distinct, so result_title and
    /// results_open_title are unrelated entries.
    /// </summary>
    public static string results_explanation_title {
        get {
            return ResourceManager.GetString("results_explanation_title", resourceCulture);
        }
    }
    
    public static string results_open_title {
        get {
            return ResourceManager.GetString("results_open_title", resourceCulture);
        }
    }
    
    public static string results_seealso_external {
        get {
            return ResourceManager.GetString("results_seealso_external", resourceCulture);
        }
    }
    
    public static string results_seealso_internal {
        get {
            return ResourceManager.GetString("results_seealso_internal", resourceCulture);
        }
    }
    
    public static string results_title_with_date {
        get {
            return ResourceManager.GetString("results_title_with_date", resourceCulture);
        }
    }
    
    public static string settings_account_changeemail_title {
        get {
            return ResourceManager.GetString("settings_account_changeemail_title", resourceCulture);
        }
    }
    
    public static string settings_account_changelevel_title {
        get {
            return ResourceManager.GetString("settings_account_changelevel_title", resourceCulture);
        }
    }
    
    public static string settings_account_changename_title {
        get {
            return ResourceManager.GetString("settings_account_changename_title", resourceCulture);
        }
    }
    
    public static string settings_account_changepassword_title {
        get {
            return ResourceManager.GetString("settings_account_changepassword_title", resourceCulture);
        }
    }
    
    public static string settings_account_title {
        get {
            return ResourceManager.GetString("settings_account_title", resourceCulture);
        }
    }
    
    public static string settings_calendar_directtest_content {
        get {
            return ResourceManager.GetString("settings_calendar_directtest_content", resourceCulture);
        }
    }
    
    public static string settings_calendar_directtest_title {
        get {
            return ResourceManager.GetString("settings_calendar_directtest_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// Four order labels follow, one for each asc/desc combination. Nothing in this class ties them
    /// to Calendar.CalendarOrder members, so any pairing is made by the code that reads them.
    /// </summary>
    public static string settings_calendar_order_asc_asc {
        get {
            return ResourceManager.GetString("settings_calendar_order_asc_asc", resourceCulture);
        }
    }
    
    public static string settings_calendar_order_asc_desc {
        get {
            return ResourceManager.GetString("settings_calendar_order_asc_desc", resourceCulture);
        }
    }
    
    public static string settings_calendar_order_content {
        get {
            return ResourceManager.GetString("settings_calendar_order_content", resourceCulture);
        }
    }
    
    public static string settings_calendar_order_desc_asc {
        get {
            return ResourceManager.GetString("settings_calendar_order_desc_asc", resourceCulture);
        }
    }
    
    public static string settings_calendar_order_desc_desc {
        get {
            return ResourceManager.GetString("settings_calendar_order_desc_desc", resourceCulture);
        }
    }
    
    public static string settings_calendar_order_title {
        get {
            return ResourceManager.GetString("settings_calendar_order_title", resourceCulture);
        }
    }
    
    public static string settings_calendar_title {
        get {
            return ResourceManager.GetString("settings_calendar_title", resourceCulture);
        }
    }
    
    public static string settings_messages_email_content {
        get {
            return ResourceManager.GetString("settings_messages_email_content", resourceCulture);
        }
    }
    
    public static string settings_messages_email_title {
        get {
            return ResourceManager.GetString("settings_messages_email_title", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_content {
        get {
            return ResourceManager.GetString("settings_messages_notification_content", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_light_content {
        get {
            return ResourceManager.GetString("settings_messages_notification_light_content", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_light_title {
        get {
            return ResourceManager.GetString("settings_messages_notification_light_title", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_sound_content {
        get {
            return ResourceManager.GetString("settings_messages_notification_sound_content", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_sound_title {
        get {
            return ResourceManager.GetString("settings_messages_notification_sound_title", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_title {
        get {
            return ResourceManager.GetString("settings_messages_notification_title", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_vibration_content {
        get {
            return ResourceManager.GetString("settings_messages_notification_vibration_content", resourceCulture);
        }
    }
    
    public static string settings_messages_notification_vibration_title {
        get {
            return ResourceManager.GetString("settings_messages_notification_vibration_title", resourceCulture);
        }
    }
    
    public static string settings_messages_title {
        get {
            return ResourceManager.GetString("settings_messages_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// This pair ends in _description where the settings_ keys above end in _content. Through the
    /// property a wrong suffix is a compile error, but a raw GetString call with a built key just
    /// gets null.
    /// </summary>
    public static string settings_reset_tutorials_description {
        get {
            return ResourceManager.GetString("settings_reset_tutorials_description", resourceCulture);
        }
    }
    
    public static string settings_reset_tutorials_title {
        get {
            return ResourceManager.GetString("settings_reset_tutorials_title", resourceCulture);
        }
    }
    
    public static string settings_stop_account_description {
        get {
            return ResourceManager.GetString("settings_stop_account_description", resourceCulture);
        }
    }
    
    public static string settings_stop_account_title {
        get {
            return ResourceManager.GetString("settings_stop_account_title", resourceCulture);
        }
    }
    
    public static string settings_title {
        get {
            return ResourceManager.GetString("settings_title", resourceCulture);
        }
    }
    
    /// <summary>
    /// share_text, share_text_1 and share_text_n are three separate entries. GetString does not
    /// strip suffixes, so share_text is not a fallback when share_text_1 or share_text_n is
    /// missing.
    /// </summary>
    public static string share_text {
        get {
            return ResourceManager.GetString("share_text", resourceCulture);
        }
    }
    
    /// <summary>
    /// A singular and plural pair in the same way as days_1 and days_n, chosen by count.
    /// </summary>
    public static string share_text_1 {
        get {
            return ResourceManager.GetString("share_text_1", resourceCulture);
        }
    }
    
    public static string share_text_n {
        get {
            return ResourceManager.GetString("share_text_n", resourceCulture);
        }
    }
    
    public static string share_title {
        get {
            return ResourceManager.GetString("share_title", resourceCulture);
        }
    }
    
    public static string test_title_with_date {
        get {
            return ResourceManager.GetString("test_title_with_date", resourceCulture);
        }
    }
    
    /// <summary>
    /// This is a third back label alongside button_back and calendar_back_button, and each of the
    /// three is translated separately.
    /// </summary>
    public static string tutorial_backbutton {
        get {
            return ResourceManager.GetString("tutorial_backbutton", resourceCulture);
        }
    }
    
    public static string tutorial_calendar {
        get {
            return ResourceManager.GetString("tutorial_calendar", resourceCulture);
        }
    }
    
    public static string tutorial_calendar_level {
        get {
            return ResourceManager.GetString("tutorial_calendar_level", resourceCulture);
        }
    }
    
    public static string tutorial_calendar_pull_down_to_refresh {
        get {
            return ResourceManager.GetString("tutorial_calendar_pull_down_to_refresh", resourceCulture);
        }
    }
    
    /// <summary>
    /// The trailing digit here has no underscore, unlike the numbered error_ and message_ keys, so
    /// a key built as tutorial_calendar_testdays_content_1 would not match.
    /// </summary>
    public static string tutorial_calendar_testdays_content1 {
        get {
            return ResourceManager.GetString("tutorial_calendar_testdays_content1", resourceCulture);
        }
    }
    
    public static string tutorial_calendar_testdays_content2 {
        get {
            return ResourceManager.GetString("tutorial_calendar_testdays_content2", resourceCulture);
        }
    }
    
    public static string tutorial_click_ok {
        get {
            return ResourceManager.GetString("tutorial_click_ok", resourceCulture);
        }
    }
    
    public static string tutorial_send {
        get {
            return ResourceManager.GetString("tutorial_send", resourceCulture);
        }
    }
    
    public static string tutorial_swipe_questions {
        get {
            return ResourceManager.GetString("tutorial_swipe_questions", resourceCulture);
        }
    }
    
    public static string tutorial_swipe_tutorials {
        get {
            return ResourceManager.GetString("tutorial_swipe_tutorials", resourceCulture);
        }
    }
    
    public static string tutorial_title {
        get {
            // For a missing key, the lookup tries the chosen culture, then its parent cultures,
            // then the neutral resources. For example, with resourceCulture set to nl-NL, a key
            // absent from the nl-NL resources is taken from nl. GetString returns null only when
            // the neutral set lacks the key too.
            return ResourceManager.GetString("tutorial_title", resourceCulture);
        }
    }
}
}
