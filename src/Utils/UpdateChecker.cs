using System;
using System.Net.Http;
using System.Text.Json;
using System.Windows;

namespace QGRIP.Utils
{
    public static class UpdateChecker
    {
        /// <summary>
        /// Shape of the version endpoint's JSON; only read inside CheckForUpdate.
        /// </summary>
        private class AppVersion
        {
            // Nomes da propriedade casam com os nomes da chave no JSON.
            public string? version { get; set; }
            public string? status { get; set; }
        }

        // Pega a versão publicada no backend e, se for diferente da instalada, pergunta se deve abrir a página de download do novo app no navegador.
        public static async System.Threading.Tasks.Task CheckForUpdate(Window window, string currentVersion)
        {
            try
            {
                using var client = new HttpClient();
                string json = await client.GetStringAsync("https://qgapp.example/api/PC-WIN/APP/version/");
                AppVersion? info = JsonSerializer.Deserialize<AppVersion>(json);
                // Missing fields fall back to these labels, so the title is always filled in.
                string status = info?.status ?? "OPEN BETA";
                string remoteVersion = info?.version ?? "?";

                window.Title = $"QG RIP - {status} Ver {remoteVersion}";

                // remoteVersion is never null or empty here because it falls back to "?", so a
                // reply without a version still prompts. Plain string inequality means any
                // difference, older or newer, triggers the prompt.
                if (!string.IsNullOrEmpty(remoteVersion) && remoteVersion != currentVersion)
                {
                    var result = MessageBox.Show(
                        $"Nova versão disponível: {remoteVersion}\n\nDeseja baixar agora?",
                        "Atualização disponível",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Information);

                    if (result == MessageBoxResult.Yes)
                    {
                        // Abre a página oficial de download do app no navegador padrão do Windows
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                        {
                            FileName = "https://qgapp.example/qg-app/",
                            UseShellExecute = true
                        });
                    }
                }
            }
            catch
            {
                // Any failure lands here: network or HTTP status error, malformed JSON, or the
                // browser launch.
                window.Title = "QG RIP - OPEN BETA (Sem conexão)";
            }
        }
    }
}
