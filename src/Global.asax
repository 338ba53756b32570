<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        foreach (string key in System.Web.Configuration.WebConfigurationManager.AppSettings.AllKeys)
            Application[key] = System.Web.Configuration.WebConfigurationManager.AppSettings[key];
    }
</script>
