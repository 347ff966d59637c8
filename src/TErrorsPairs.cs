/*
 * Adds no members to the ReportTablesForm form class and defines TErrorsPairs, a singly linked
 * node that holds two SettlementPoints references and a link to the next node.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Dynamic;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;
using System.Drawing.Printing;

namespace Settlement10x
{
    // 报表导出主窗口
    public partial class ReportTablesForm : Form
    {
    }


    // 从两个测算点,得到评卷点差错列表(一级差错)
    public class TErrorsPairs
    {
        public SettlementPoints P1;
        public SettlementPoints P2;
        public TErrorsPairs Next;

        /// <summary>
        /// Every field starts as null, and a null Next marks the end of the list.
        /// </summary>
        public TErrorsPairs()
        {
            P1 = null;
            P2 = null;
            Next = null;
        }
    }
}
