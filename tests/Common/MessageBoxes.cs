using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LORDEVO.Tests.Common
{
    /// <summary>
    /// The message boxes shown in this process, which would wait for a person: each one's text is
    /// kept in lstTexts, and it is answered Yes/OK (blnAnswerYes) or closed.
    /// </summary>
    sealed class MessageBoxes : IDisposable
    {
        readonly Timer timCheck = new Timer { Interval = 300 };
        public readonly List<string> lstTexts = new List<string>();

        public MessageBoxes(bool blnAnswerYes)
        {
            timCheck.Tick += (objSender, objArgs) =>
            {
                foreach (Form frmBox in Application.OpenForms.Cast<Form>().Where(frmOpen => frmOpen.GetType().Name == "MessageBoxForm").ToList())
                {
                    FieldInfo objText = frmBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    lstTexts.Add(objText != null ? Convert.ToString(objText.GetValue(frmBox)) : frmBox.Text);
                    Button btnYes = blnAnswerYes ? frmBox.Controls.OfType<Button>().FirstOrDefault(btn => btn.DialogResult == DialogResult.Yes || btn.Text.Replace("&", "") == "Yes") : null;
                    if (btnYes != null) btnYes.PerformClick(); else frmBox.Close();
                }
            };
            timCheck.Start();
        }

        public void Dispose()
        {
            timCheck.Dispose();
        }
    }
}
