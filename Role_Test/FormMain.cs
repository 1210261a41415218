/*
 * Clicking the form's button connects over TCP to the host in the "Controller_Address" app setting
 * on port 5000, sends one fixed ASCII message and closes the connection.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text;
using System.Configuration;

namespace Role_Test
{
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();
        }

        private void Btn_Trigger_Relay_Click(object sender, EventArgs e)
        {
            using (TcpClient socet = new TcpClient())
            {
                byte[] buffer = ASCIIEncoding.ASCII.GetBytes("<RL_BEGIN>  <RL0>1000</RL0>  <RL1>2000</RL1></RL_END>");

                // Connect blocks the UI thread until it succeeds or throws.
                socet.Connect(ConfigurationManager.AppSettings["Controller_Address"], 5000);

                if(socet.Connected)
                {
                    socet.Client.Send(buffer);
                    socet.Client.Close();
                }
            }
        }
    }
}
