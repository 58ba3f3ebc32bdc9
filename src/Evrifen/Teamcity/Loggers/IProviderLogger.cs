/*
 * Where the batch sends its log messages; TeamcityLogger implements it.
 */
namespace Evrifen.Teamcity.Loggers
{
    public interface IProviderLogger
    {
        void Info(string message);
        void Error(string message);
    }
}
