/*
 * Gets and saves the one system-wide email config, returning save success.
 */
namespace Monitor.BLL.Service.ConfigCenter
{
    public interface ISendEmailConfig
    {
        Common.EmailConfig GetSystemEmailConfig();

        bool SaveSystemEmailConfig(Common.EmailConfig config);
    }
}
