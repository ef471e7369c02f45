/*
 * Plays one of four named sounds asynchronously; SoundPlaySound fixes their numeric values at 0 to
 * 3.
 */
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public enum SoundPlaySound
    {
        Control = 0,
        Ready = 1,
        Error = 2,
        Success = 3
    }

    public interface ISoundPlayService
    {
        Task PlaySound(SoundPlaySound sound);
    }
}
