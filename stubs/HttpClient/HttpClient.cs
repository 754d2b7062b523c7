// Stand-in for the CI.HttpClient plug-in: VelrovoDoor only holds a field of this type.
namespace CI.HttpClient
{
    public class HttpClient { }
}
