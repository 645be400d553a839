/*
 * Drives the app through Phone's text commands and checks the screen text that Phone.Screen
 * prints. The constructor gives each test a fresh start, Run sends its commands and returns the
 * screen after the last one, and the assertions match exact substrings of that screen. Those
 * substrings must follow the order Screen prints in: page name, pivot headers, list rows, app bar
 * lines, then the clipboard. Tests that call Phone.Start again launch the app a second time, so
 * their assertions check what the first launch left in isolated storage.
 */
using System.IO.IsolatedStorage;
using Xunit;

/// <summary>
/// Each job driven through the phone's own commands, from a new start with no Fav.xml. One class, so
/// that the tests, which share the app's statics, run one at a time.
/// </summary>
public class PhoneTests
{
    /// <summary>
    /// Screen text of the All pivot at launch: nine rows, each with its fav button. It ends at the
    /// Fav header, so a test can append the lstFav part that follows it.
    /// </summary>
    const string All = "[All]\nlstEmo:\n  0  :)  [fav]\n  1  :D  [fav]\n  2  ^_^  [fav]\n  3  :(  [fav]\n  4  T_T  [fav]\n"
        + "  5  >:(  [fav]\n  6  (╬ Ò﹏Ó)  [fav]\n  7  <3  [fav]\n  8  (♥‿♥)  [fav]\n[Fav]\n";

    readonly Phone phone;

    public PhoneTests()
    {
        // Fav.xml is deleted before Phone.Start, so each test begins with no favourites, whatever
        // an earlier test saved.
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            if (store.FileExists("Fav.xml")) store.DeleteFile("Fav.xml");
        phone = Phone.Start();
    }

    string Run(params string[] commands)
    {
        foreach (var command in commands) phone.Do(command);
        return phone.Screen();
    }

    [Fact]
    public void Launch_lists_every_enabled_emoticon_in_file_order_and_an_empty_Fav()
    {
        Assert.StartsWith("== MainPage\n" + All + "lstFav:\nappbar 0: categories\n", phone.Screen());
    }

    [Fact]
    public void Selecting_a_row_of_All_or_Fav_copies_it_and_shows_it()
    {
        Assert.Contains("txtEmo: ^_^\nappbar 0: categories\nclipboard: ^_^\n", Run("select lstEmo 2"));
        // A tap presses the first button in row 7, which is its fav button, so that emoticon
        // becomes row 0 of lstFav and can then be selected there.
        Assert.Contains("txtEmo: <3\nappbar 0: categories\nclipboard: <3\n", Run("tap lstEmo 7", "select lstFav 0"));
    }

    [Fact]
    public void Adding_a_favourite_twice_keeps_one()
    {
        Assert.Contains("lstFav:\n  0  :D  [delete]\nappbar", Run("tap lstEmo 1", "tap lstEmo 1"));
    }

    [Fact]
    public void Removing_a_favourite_removes_it_from_Fav_and_Fav_xml()
    {
        Assert.Contains("lstFav:\n  0  :D  [delete]\nappbar", Run("tap lstEmo 0", "tap lstEmo 1", "tap lstFav 0"));
        // A second Start shows that the removal reached storage, not only the list on screen.
        Assert.Contains("lstFav:\n  0  :D  [delete]\nappbar", Phone.Start().Screen());
    }

    [Fact]
    public void Favourites_last_across_launches()
    {
        // Back on MainPage closes the app, which raises Closing, before the relaunch reads the
        // favourites again.
        Run("tap lstEmo 3", "tap lstEmo 8", "back");
        Assert.Contains("lstFav:\n  0  :(  [delete]\n  1  (♥‿♥)  [delete]\nappbar", Phone.Start().Screen());
    }

    [Fact]
    public void The_app_bar_opens_Categories_with_a_switch_each()
    {
        Assert.StartsWith("== Categories\nlstCategories:\n  0  Happy [on]\n  1  Sad [on]\n  2  Angry [on]\n  3  Love [on]\nappbar 0: ok\n",
            Run("appbar 0"));
    }

    [Fact]
    public void Switching_a_category_off_hides_it_after_ok_or_Back()
    {
        Assert.Contains("[All]\nlstEmo:\n  0  :(  [fav]\n  1  T_T  [fav]\n  2  >:(", Run("appbar 0", "tap lstCategories 0", "appbar 0"));
        Assert.Contains("  0  Happy [off]\n  1  Sad [on]\n", Run("appbar 0"));
        Assert.Contains("[All]\nlstEmo:\n  0  >:(  [fav]\n  1  (╬ Ò﹏Ó)  [fav]\n  2  <3", Run("tap lstCategories 1", "back"));
    }

    [Fact]
    public void Tapping_a_category_filters_All_once_even_when_it_is_off()
    {
        Assert.Contains("[Sad]\nlstEmo:\n  0  :(  [fav]\n  1  T_T  [fav]\n[Fav]", Run("appbar 0", "tap lstCategories 1", "select lstCategories 1"));
        Assert.Contains("[All]\nlstEmo:\n  0  :)  [fav]\n  1  :D  [fav]\n  2  ^_^  [fav]\n  3  >:(", Run("appbar 0", "back"));
    }

    [Fact]
    public void Home_and_resume_keep_the_page_and_Back_on_MainPage_closes()
    {
        var raised = "";
        var service = Microsoft.Phone.Shell.PhoneApplicationService.Current;
        service.Deactivated += (s, e) => raised += "Deactivated ";
        service.Activated += (s, e) => raised += "Activated ";
        service.Closing += (s, e) => raised += "Closing";
        Assert.StartsWith("== Categories", Run("appbar 0", "home", "resume"));
        Assert.StartsWith("== MainPage", Run("back"));
        // The back stack is empty again, so this back closes the app instead of going back.
        Run("back");
        Assert.True(phone.Closed);
        Assert.Equal("Deactivated Activated Closing", raised);
    }
}
