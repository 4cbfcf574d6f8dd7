/*
 * Checks preference saving: prefStorage directly, then ScreenManager's save and load against trial
 * mode and the five-minute trial clock. The ScreenManagers are built with no game, since only
 * their preference and trial members are used.
 */
using System.Diagnostics;
using Xunit;
using fenlafen;

public class PrefsTests
{
    [Fact]
    public void PrefsRoundTripAndADeletedFileLoadsAsMissing()
    {
        prefStorage store = new prefStorage();
        prefData prefs = new prefData { ev = 0.25f, df = 5, siders = 69, topper = 41, bottomer = 679, lev = 7, sensitivity = 2, inverty = 0, rumble = 1, brightness = 100, contrast = 150, curlevel = 6, bonus = true };
        store.SavePrefs(prefs, "prefsTest");
        // Loaded prefs report fileExists as true, so the expected copy is set to match.
        prefs.fileExists = true;
        Assert.Equal(prefs, store.LoadPrefs("prefsTest"));

        store.deletePrefs("prefsTest");
        Assert.False(store.LoadPrefs("prefsTest").fileExists);
    }

    [Fact]
    public void SavingIsSkippedInTrialAndPaidProgressLoadsBack()
    {
        ScreenManager sc = new ScreenManager(null);
        ScreenManager next = new ScreenManager(null);
        // The tests start from a deleted file and reset prefs.
        sc.deletePrefs();
        sc.resetPref();
        sc.df = 5;
        sc.bc = 4;
        sc.maxlev = 6;
        sc.bonus = true;
        // Here checkTrialMode puts sc into trial mode.
        sc.checkTrialMode();
        sc.savePrefs();
        next.loadPrefs();
        // next reads df 2, not 5, because the save in trial mode wrote nothing.
        Assert.Equal(2, next.df);

        // paid, which only a test may set
        sc.isTrialMode = false;
        sc.savePrefs();
        next.loadPrefs();
        // The file is deleted right after loading, so no prefs stay behind for other tests.
        sc.deletePrefs();
        Assert.Equal(5, next.df);
        Assert.Equal(4, next.bc);
        Assert.Equal(6, next.maxlev);
        Assert.True(next.bonus);
    }

    [Fact]
    public void TheTrialRunsOutAfterFiveMinutes()
    {
        ScreenManager sc = new ScreenManager(null);
        sc.trialStart = Stopwatch.GetTimestamp();
        Assert.False(sc.trialOutofTime());
        // 301 seconds is just past five minutes.
        sc.trialStart -= 301 * Stopwatch.Frequency;
        Assert.True(sc.trialOutofTime());
        sc.isTrialMode = false;
        Assert.False(sc.trialOutofTime());
        sc.checkTrialMode();
        // checkTrialMode turns trial mode back on, and trialStart is still over five minutes back,
        // so time has run out.
        Assert.True(sc.trialOutofTime());
    }
}
