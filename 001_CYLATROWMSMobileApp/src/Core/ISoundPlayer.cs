/*
 * Lower-level asynchronous sound contract with the same PlaySound signature as ISoundPlayService.
 */
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ISoundPlayer
    {
        Task PlaySound(SoundPlaySound sound);
    }
}
