// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.Authorization
{
    public class BerechtigungDto
    {
        public BerechtigungKey BerechtigungKey { get; set; }
    }
}
