using Xunit;

/// <summary>Engine boots, InitializeModule hands over, and the first module starts in its scene.</summary>
public class BootTests
{
    [Fact]
    public void LoginModuleStartsInTheSceneAlreadyLoaded()
    {
        string output = Harness.Play("wait 1; show", "--module LoginModule");
        Assert.Contains("start------------->InitializeModule", output);
        Assert.Contains("Read done: 1.0.0", output);
        // LoginMediator took its view from the LoginScene's birthPos.
        Assert.Contains("birthPos [LoginView]", output);
        Assert.DoesNotContain("[ERROR]", output);
    }

    [Fact]
    public void MainSceneModuleLoadsItsSceneBeforeTheViewSendsItsFirstRequest()
    {
        // No server at this address: the module's start is what is looked at, not the reply.
        string output = Harness.Play("wait 1; show", "--module MainSceneModule --server 127.0.0.250");
        Assert.Contains("MainScene [MainSceneScene]", output);
        Assert.Contains("uiRoot2D [MainSceneView", output);
        Assert.DoesNotContain("LoginScene", output.Substring(output.IndexOf("[CMD] show")));
        // The view's Start went through the module's registered command to the first request.
        Assert.Contains("\"deviceNo\"", output);
    }
}
