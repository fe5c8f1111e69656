namespace Admin_Panel_Escrow.Objects.AdminPermissions
{
    /// <summary>
    /// Marker interfaces: each names one admin ability and has no members.
    /// </summary>
    public interface IRead { }

    public interface IChat { }

    public interface IWrite { }

    public interface IFinanceRead { }
}
