/*
 * Tests three library pieces: the compare-field control hosted in a shown form, the licensing
 * encrypt, decrypt and signing helpers, and the shared settings stored through a settings class.
 * The control tests raise arrow clicks by calling the protected OnClick through reflection. Unless
 * a click is marked soon, they first sleep past the system double-click interval, so each click
 * stands alone. xUnit builds a new test class instance for every test, so each test gets a fresh
 * form from the constructor, and Dispose closes it afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using CompareField;
using QBIntShared;
using Xunit;

public class CompareFieldControlTests : IDisposable
{
    readonly Form form = new Form();
    readonly CompareFieldControl cmp = new CompareFieldControl();
    /// <summary>
    /// Hold the arguments of the most recent ButtonClick and ButtonDoubleClick events; they stay
    /// null until the event fires, which the first test checks before its second click.
    /// </summary>
    CompareFieldButtonEventArgs clicked, doubleClicked;

    public CompareFieldControlTests()
    {
        // The control is placed on a shown form before anything else so that its child controls
        // exist and can be found by name.
        form.Controls.Add(cmp);
        form.Show();
        // Handlers are attached before any value is set, and the two sides are given different
        // values so that every test starts from a differing pair.
        cmp.ButtonClick += (s, e) => clicked = e;
        cmp.ButtonDoubleClick += (s, e) => doubleClicked = e;
        cmp.LeftValue = "GM value";
        cmp.RightValue = "QB value";
    }

    /// <summary>Clicks an arrow after the double-click time has passed since the last click.</summary>
    void Click(string name, bool soon = false)
    {
        // Without this sleep, a click within DoubleClickTime of the previous one would pair with
        // it; passing soon skips the wait so the second call lands inside the window and counts as
        // a double-click.
        if (!soon)
            System.Threading.Thread.Sleep(SystemInformation.DoubleClickTime + 50);
        // OnClick is protected, so it is invoked through reflection on Control to raise Click
        // without a mouse.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Arrow(name), new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// Find with searchAll true also searches nested children; Single throws if the name is missing
    /// or appears twice.
    /// </summary>
    Button Arrow(string name) => (Button)cmp.Controls.Find(name, true).Single();
    TextBox Box(string name) => (TextBox)cmp.Controls.Find(name, true).Single();

    public void Dispose() => form.Dispose();

    [Fact]
    public void ClickTakesTheOtherSideAndASecondClickSoonAfterIsADoubleClick()
    {
        // One click on the right arrow copies the left text into the right box and reports GMToQB
        // with that text, but raises no double-click yet.
        Click("bDirectionRight");
        Assert.Equal(Direction.GMToQB, clicked.direction);
        Assert.Equal("GM value", clicked.sText);
        Assert.Equal("GM value", Box("txtRight").Text);
        Assert.Null(doubleClicked);
        Click("bDirectionRight", true);
        Assert.Equal(Direction.GMToQB, doubleClicked.direction);
        Assert.Equal("GM value", doubleClicked.sText);
    }

    [Fact]
    public void AFailedSendOnADoubleClickIsShown()
    {
        Click("bDirectionRight");
        // This extra handler throws during the double-click; the test requires the exception text
        // to reach a message box, which AnswerMessageBox closes and returns.
        cmp.ButtonDoubleClick += (s, e) => throw new InvalidOperationException("QuickBooks refused the edit");
        string shown = Plugin.AnswerMessageBox(() => Click("bDirectionRight", true));
        Assert.Contains("QuickBooks refused the edit", shown);
    }

    [Fact]
    public void ResetRestoresTheAssignedValues()
    {
        // The left arrow copies the right value into LeftValue and sets the direction to QBToGM.
        Click("bDirectionLeft");
        Assert.Equal(Direction.QBToGM, cmp.direction);
        Assert.Equal("QB value", cmp.LeftValue);
        // Reset clears the direction and puts back the values assigned in the constructor, not the
        // copied one.
        cmp.Reset();
        Assert.Equal(Direction.None, cmp.direction);
        Assert.Equal("GM value", Box("txtLeft").Text);
        Assert.Equal("QB value", Box("txtRight").Text);
    }

    [Fact]
    public void ForcedDirectionDisablesTheOtherArrowAndDifferingValuesShowPink()
    {
        // The two sides differ after construction, so the left box is pink; once both hold the
        // same text the right box returns to SystemColors.Window.
        Assert.Equal(Color.LightPink, Box("txtLeft").BackColor);
        cmp.ForcedDirection = Direction.GMToQB;
        // Reset is called after ForcedDirection is set, and only then are the arrows checked: left
        // disabled, right still enabled.
        cmp.Reset();
        Assert.False(Arrow("bDirectionLeft").Enabled);
        Assert.True(Arrow("bDirectionRight").Enabled);
        cmp.RightValue = "GM value";
        Assert.Equal(SystemColors.Window, Box("txtRight").BackColor);
    }
}

public class LicensingTests
{
    readonly Licensing licensing = new Licensing();

    [Fact]
    public void EncryptDecryptRoundTrip()
    {
        // The encrypted form must differ from the input and decrypt back to it exactly.
        string secret = licensing.Encrypt("12/31/2026");
        Assert.NotEqual("12/31/2026", secret);
        Assert.Equal("12/31/2026", licensing.Decrypt(secret));
    }

    [Fact]
    public void OnlyTheEmbeddedPublicKeyVerifiesALicense()
    {
        // A fresh name in the temp folder guarantees no file exists, so ReadLicense must return
        // null for a missing file.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        Assert.Null(licensing.ReadLicense(file));
        using (RSA key = RSA.Create())
        {
            // A license signed with a newly created key verifies against that same key, yet
            // ReadLicense still returns null afterwards, so it does not accept a signature made by
            // an arbitrary key.
            Assert.True(licensing.GenerateLicenseFile(key.ToXmlString(true), file, new Licensing.LicenseData { Company = "Forged Inc" }));
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            Assert.True(licensing.VerifyXmlDocument(key, doc));
        }
        Assert.Null(licensing.ReadLicense(file));
        File.Delete(file);
    }
}

public class SharedSettingsTests
{
    static void Reload()
    {
        // The generated Settings class is reached by reflection through its Default instance;
        // Reload drops in-memory values and rereads the stored ones, so the asserts pass only if
        // each SharedSettings setter saved its value.
        object settings = typeof(SharedSettings).Assembly.GetType("QBIntShared.Properties.Settings").GetProperty("Default").GetValue(null);
        settings.GetType().GetMethod("Reload").Invoke(settings, null);
    }

    [Fact]
    public void ValuesAreKeptAcrossAReload()
    {
        SharedSettings settings = new SharedSettings();
        settings.BalanceField = "UBALANCE";
        settings.SyncPOsAsHistory = true;
        settings.TrialEndDate = new DateTime(2030, 1, 2);
        Reload();
        Assert.Equal("UBALANCE", settings.BalanceField);
        Assert.True(settings.SyncPOsAsHistory);
        Assert.Equal(new DateTime(2030, 1, 2), settings.TrialEndDate);
        // These user settings outlive the test, so the flag and the balance field are set back
        // afterwards and later tests do not inherit them.
        settings.SyncPOsAsHistory = false;
        settings.BalanceField = null;
    }

    [Fact]
    public void TransactionTargetsFallBackWhenOutOfRange()
    {
        SharedSettings settings = new SharedSettings();
        // Both properties accept only 0 or 1, but their fallbacks differ: -1 makes SyncEstimatesAs
        // 0, while 2 makes SyncSalesOrdersAs 1.
        settings.SyncEstimatesAs = 1;
        settings.SyncSalesOrdersAs = 0;
        Assert.Equal(1, settings.SyncEstimatesAs);
        Assert.Equal(0, settings.SyncSalesOrdersAs);
        settings.SyncEstimatesAs = -1;
        settings.SyncSalesOrdersAs = 2;
        Assert.Equal(0, settings.SyncEstimatesAs);
        Assert.Equal(1, settings.SyncSalesOrdersAs);
    }
}
