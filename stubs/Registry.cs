// Stand-in for InTheHand.Win32, the phone's registry library: each call hands on to
// Microsoft.Win32.Registry.
namespace InTheHand.Win32
{
    public enum RegistryValueKind
    {
        String = Microsoft.Win32.RegistryValueKind.String
    }

    public static class Registry
    {
        public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
    }

    public class RegistryKey
    {
        private Microsoft.Win32.RegistryKey key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            this.key = key;
        }

        public RegistryKey OpenSubKey(string name)
        {
            Microsoft.Win32.RegistryKey sub = key.OpenSubKey(name);
            return sub == null ? null : new RegistryKey(sub);
        }

        public RegistryKey CreateSubKey(string name)
        {
            return new RegistryKey(key.CreateSubKey(name));
        }

        public void SetValue(string name, object value, RegistryValueKind kind)
        {
            key.SetValue(name, value, (Microsoft.Win32.RegistryValueKind)kind);
        }

        public object GetValue(string name)
        {
            return key.GetValue(name);
        }

        public void Close()
        {
            key.Close();
        }
    }
}
