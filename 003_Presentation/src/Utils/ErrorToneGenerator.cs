using System.Threading.Tasks;
using Android.Media;

namespace Infrastructure.BS
{
    /// <summary>
    /// The tone a screen plays when a scanned code finds no item: one tone of Duration ms; a
    /// caller that plays it twice waits Delay ms between the two.
    /// </summary>
    public class ErrorToneGenerator
    {
        private readonly ToneGenerator toneGenerator;

        public ErrorToneGenerator()
        {
            toneGenerator = new ToneGenerator(Stream.Music, 100);
        }

        public int Duration
        {
            get { return 300; }
        }

        public int Delay
        {
            get { return 150; }
        }

        /// <summary>
        /// Completes when the tone has played.
        /// </summary>
        public async Task PlaySoundAsync()
        {
            toneGenerator.StartTone(Tone.CdmaAlertCallGuard, Duration);
            await Task.Delay(Duration);
        }
    }
}
