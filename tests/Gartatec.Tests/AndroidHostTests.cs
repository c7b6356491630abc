using System.IO;
using Android.App;
using Android.Content;
using Gartatec.Fep.Views;
using Xunit;

namespace Gartatec.Tests
{
    // Through the Android stand-in and the host's commands: the app's own views inflated from its layouts,
    // found by id and tapped as the phone's user would.
    [Collection("Android host")]
    public class AndroidHostTests
    {
        [Fact]
        public void TappingTheStepperButtonsStepsItsValueWithinTheBounds()
        {
            var activity = ActivityThread.Launch(new Intent(null, typeof(Activity)));
            var stepper = new StepperView(activity) { MinimumValue = 0, MaximumValue = 1 };
            int changes = 0;
            stepper.ValueChanged = (s, e) => changes++;
            activity.SetContentView(stepper);
            ActivityThread.RunPending();

            Host.Commands.Run("tap add_button", TextWriter.Null);
            Host.Commands.Run("tap add_button", TextWriter.Null);
            Assert.Equal(1, stepper.Value);
            Host.Commands.Run("tap minus_button", TextWriter.Null);
            Host.Commands.Run("tap minus_button", TextWriter.Null);

            Assert.Equal(0, stepper.Value);
            Assert.Equal(4, changes);
            activity.Finish();
            ActivityThread.RunPending();
        }
    }
}
