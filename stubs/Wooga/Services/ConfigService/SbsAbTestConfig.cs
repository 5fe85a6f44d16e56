// Stand-in for the backend SDK's AB test entry: a test's name and the group the client is in.
namespace Wooga.Services.ConfigService
{
    public class SbsAbTestConfig
    {
        public string Name;
        public string Group;
    }
}
