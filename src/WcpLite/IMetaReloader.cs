/*
 * Declares reloading of accounts, expense types and payment methods by integer id.
 */
using WcpLite.beans;

namespace WcpLite
{
    public interface IMetaReloader
    {
        void loadAccounts(int Id);
        void loadExpenseTypes(int Id);
        void loadPaymentMethods(int Id);
    }
}
