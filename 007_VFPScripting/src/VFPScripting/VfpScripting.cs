using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using System;
using System.Threading.Tasks;

namespace VFPScripting;

public class VfpScripting
{
    /// <summary>
    /// Null until ExecuteScript has run once; the variable accessors and ContinueScriptAsync all
    /// dereference it, so calling them first throws.
    /// </summary>
    ScriptState? scriptState = null;

    private dynamic? _scriptGlobal;

    private readonly Options options;

    public Options GetOptions() => options;

    string _sourceFolder = "";
    public VfpScripting(Object @params, string sourceFolder)
    {
        _scriptGlobal = @params;
        _sourceFolder = sourceFolder;
        options = new Options(sourceFolder);
    }

    public VfpScripting(string sourceFolder)
    {
        // default for _scriptGlobals is null
        _scriptGlobal = null;
        _sourceFolder = sourceFolder;
        options = new Options(sourceFolder);
    }

    public void SetScriptVarValue(string scVar, dynamic value)
    {
        // Throws when the script declared no variable of that name, because GetVariable then
        // returns null.
        ScriptVariable variable = scriptState.GetVariable(scVar);
        variable.Value = value;
    }

    public dynamic GetScriptVar(string scVar)
    {
        // Returns the ScriptVariable wrapper itself, not its value; use GetScriptVarValue for the
        // value.
        return scriptState.GetVariable(scVar);
    }

    public dynamic GetScriptVarValue(string scVar)
    {
        return scriptState.GetVariable(scVar).Value;
    }

    private Script<dynamic> CreateScript(string code)
    {
        ScriptOptions scriptOptions = options.GetOptions();
        var type = _scriptGlobal?.GetType();
        var script = CSharpScript.Create(code, scriptOptions, type);
        // Compiling here makes syntax errors surface as a CompilationErrorException before any
        // code runs.
        script.Compile();

        return script;
    }

    private async Task<dynamic?> ExecuteScriptAsync(string code)
    {
        Script script = CreateScript(code);
        var result = await script.RunAsync(_scriptGlobal);
        // Keeping the state lets later ContinueScript calls see variables declared by this run.
        scriptState = result;

        return (result as ScriptState)?.ReturnValue;
    }

    /// <summary>
    /// Method that actually executes VFP transpiled C# code.
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public dynamic? ExecuteScript(string code)
    {
        // Task.Run moves the await onto the thread pool, so blocking on GetResult does not
        // deadlock a caller with a synchronization context.
        return Task
                        .Run(async () => await ExecuteScriptAsync(code))
                        .ConfigureAwait(true)
                        .GetAwaiter()
                        .GetResult();
    }

    public async Task<dynamic?> ContinueScriptAsync(string code)
    {
        // The new state replaces the old one, so each continuation builds on all earlier runs.
        scriptState = await scriptState.ContinueWithAsync(code, options.GetOptions());

        return scriptState?.ReturnValue;
    }

    /// <summary>
    /// Method that actually executes VFP transpiled C# code.
    /// Use for cases when ExecuteScript is already run once and any type of 
    /// script reexecution (kind of REPL functionality), should be done
    /// using this method.
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public dynamic? ContinueScript(string code)
    {
        return Task
                        .Run(async () => await ContinueScriptAsync(code))
                        .ConfigureAwait(true)
                        .GetAwaiter()
                        .GetResult();
    }
}
