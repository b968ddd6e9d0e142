/*
 * On start, registers the login proxy, the mediator (given the module's _data) and the command by
 * name; on dispose, removes the same three by the same names.
 */
using ZALMERIOEngine.Managers.Helper;

public class LoginModule : BaseModule
{
    public LoginModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterProxy(new LoginProxy());
        facade.RegisterMediator(new LoginMediator(_data));
        facade.RegisterCommand(LoginCommand.NAME,typeof(LoginCommand));
    }
    protected override void _Dispose()
    {
        
        facade.RemoveProxy(LoginProxy.NAME);
        facade.RemoveMediator(LoginMediator.NAME);
        facade.RemoveCommand(LoginCommand.NAME);
    }
}
