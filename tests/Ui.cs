using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TalreFen;

// Answers what the program asks while a job runs under Mono: a file or folder dialog gets path,
// a message box is answered Yes (else OK) and its text kept; a Form2 gets its button named path (Yes/No) clicked,
// a PasswordForm gets path as the password.
static class Ui
{
    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
    }

    public static List<string> Answer(string path, Action run)
    {
        var said = new List<string>();
        var t = new Timer { Interval = 200 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                object o = f.Visible && typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic).IsInstanceOfType(f) ? Field<object>(f, "owner") : null;
                if (o is FileDialog)
                {
                    Field<ComboBox>(o, "fileNameComboBox").Text = path;
                    Field<Button>(o, "openSaveButton").PerformClick();
                }
                else if (o is FolderBrowserDialog)
                {
                    typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, path);
                    f.DialogResult = DialogResult.OK;
                }
                else if (f.GetType().Name == "MessageBoxForm")
                {
                    said.Add(Field<string>(f, "msgbox_text"));
                    Button b = f.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == "Yes") ?? f.Controls.OfType<Button>().FirstOrDefault(c => c.Text == "OK");
                    if (b != null) b.PerformClick(); else f.Close();
                }
                else if (f is Form2 || f is PasswordForm)
                {
                    Button b = f.Controls.OfType<Button>().FirstOrDefault(c => c.Text == path);
                    if (b == null) { f.Controls.OfType<TextBox>().First().Text = path; b = (Button)f.AcceptButton; }
                    b.PerformClick();
                }
            }
        };
        t.Start();
        try { run(); } finally { t.Stop(); }
        return said;
    }

    // Types text into row 0's cell col as a user commits it.
    public static void Type(DataGridView grid, int col, string text)
    {
        grid.CurrentCell = grid.Rows[0].Cells[col];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }

    // Picks text in row's combo cell (column 0) through the grid's editor, as a user's mouse pick goes.
    public static void Pick(DataGridView g, int row, string text)
    {
        if (g.Parent is TabPage p) ((TabControl)p.Parent).SelectedTab = p;
        g.CurrentCell = g.Rows[row].Cells[0];
        g.BeginEdit(true);
        var cb = (ComboBox)g.EditingControl;
        cb.SelectedIndex = cb.FindStringExact(text);
        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { EventArgs.Empty });
        Application.DoEvents();
    }
}
