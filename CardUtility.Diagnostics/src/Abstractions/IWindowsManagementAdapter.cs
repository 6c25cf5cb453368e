namespace CardUtility.Diagnostics.Abstractions
{
    /// <summary>
    /// Reads operating system properties and the machine's hypervisor through Windows management.
    /// </summary>
    public interface IWindowsManagementAdapter
    {
        string GetManagementValue(string key);

        bool IsVirtualMachine();

        bool IsVMWare();
    }
}
