/*
 * Represents a Service Broker queue parsed by ScriptDom and produces ALTER QUEUE or DROP QUEUE
 * statements for it. Without an old version, every option of the new CREATE QUEUE goes into one
 * ALTER. With an old version, SelectChanges walks both option lists and feeds a fresh
 * OptionsHandler, which decides per option kind what to write for new, changed or dropped options
 * and appends it to the ALTER. Execute-as, procedure name and activation status are written
 * together once one of them changes, and removing all activation settings adds ACTIVATION DROP. An
 * ALTER left without options becomes null.
 */
using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Linq;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
  internal class CreateQueueExpression : BaseExpression
  {
    /// <summary>
    /// The parsed CREATE QUEUE statement; its name and options are reused by reference in the
    /// generated statements.
    /// </summary>
    private readonly CreateQueueStatement m_statement;

    public CreateQueueExpression(CreateQueueStatement statement, SchemaLevelName qualifiedName) :
      base(statement, qualifiedName, ObjectType.Queue)
    {
      m_statement = statement;
    }

    protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
    {
      var alterStatement = CreateAlterQueueStatement(m_statement.Name);
      AddToList(alterStatement.QueueOptions, m_statement.QueueOptions);

      if (alterStatement.QueueOptions.Count == 0)
        return null;

      return new[] { alterStatement };
    }
    
    protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
      BaseExpression oldExpression, BuildOptions options)
    {
      var oldStatement = (CreateQueueStatement)oldExpression.OriginalStatement;
      // defaultsSupport is true here, so the handler skips new options it treats as defaults and
      // restores poison message handling when an OFF is dropped.
      var alterStatement = EvalAlterQueueStatement(sqlGenerator, oldStatement, m_statement, defaultsSupport: true);
      
      // The handler emits nothing for dropped activation options, so losing every activation
      // setting is turned into an explicit ACTIVATION DROP here.
      if (HasActivationOptions(oldStatement.QueueOptions) &&
          !HasActivationOptions(m_statement.QueueOptions))
      {
        alterStatement.QueueOptions.Add(new QueueOption { OptionKind = QueueOptionKind.ActivationDrop });
      }

      if (alterStatement.QueueOptions.Count == 0)
        return null;

      return new[] { alterStatement };
    }

    protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator,
      BuildOptions options)
    {
      // The DROP reuses the same SchemaObjectName instance as the CREATE.
      var statement = new DropQueueStatement
      {
        Name = m_statement.Name
      };
      return new[] { statement };
    }

    internal static AlterQueueStatement EvalAlterQueueStatement(ISqlGenerator sqlGenerator, 
      QueueStatement oldStatement, QueueStatement statement, bool defaultsSupport)
    {
      var alterStatement = CreateAlterQueueStatement(statement.Name);

      // A new handler is created for each call because it keeps activation state between
      // callbacks; a shared one would carry that state from one queue to the next.
      SelectChanges(oldStatement.QueueOptions, statement.QueueOptions,
        new OptionsHandler(sqlGenerator, alterStatement, defaultsSupport));
      
      return alterStatement;
    }

    private static AlterQueueStatement CreateAlterQueueStatement(SchemaObjectName name)
    {
      var statement = new AlterQueueStatement();
      statement.Name = name;

      return statement;
    }
    
    private static bool HasActivationOptions(IList<QueueOption> queueOptions)
    {
      // ActivationMaxQueueReaders counts here, although IsValueChanged does not group it with the
      // other activation options.
      return queueOptions.Any(o => o.OptionKind == QueueOptionKind.ActivationStatus ||
        o.OptionKind == QueueOptionKind.ActivationMaxQueueReaders ||
        o.OptionKind == QueueOptionKind.ActivationProcedureName ||
        o.OptionKind == QueueOptionKind.ActivationExecuteAs);
    }

    private class OptionsHandler : IValuesHandler<QueueOptionKind, QueueOption>
    {
      /// <summary>
      /// The ALTER statement being filled; the handler's callbacks append to its QueueOptions.
      /// </summary>
      private readonly AlterQueueStatement m_statement;
      /// <summary>
      /// Holds unchanged execute-as, procedure and status options seen before any of them changed,
      /// so they can be written later.
      /// </summary>
      private readonly IList<QueueOption> m_activationOptions = new List<QueueOption>();
      private readonly bool m_defaultsSupport;
      /// <summary>
      /// Latch set at the first changed activation option; from then on every later option of those
      /// three kinds counts as changed.
      /// </summary>
      private bool m_addActivationOptions;
      private readonly ISqlGenerator m_sqlGenerator;

      public OptionsHandler(ISqlGenerator sqlGenerator, AlterQueueStatement statement,
        bool defaultsSupport)
      {
        m_statement = statement;
        m_defaultsSupport = defaultsSupport;
        m_sqlGenerator = sqlGenerator;
      }

      public QueueOptionKind GetKey(ValueEntry<QueueOption> value)
      {
        return value.Entry.OptionKind;
      }

      public QueueOption GetMatchingValue(IList<ValueEntry<QueueOption>> values, ValueEntry<QueueOption> searchedValue)
      {
        return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
      }

      public bool IsValueChanged(QueueOption oldValue, QueueOption newValue)
      {
        // Unchanged members of the group are buffered. The first changed one flushes the buffer
        // into the ALTER and sets the latch. Example: an unchanged status followed by a changed
        // procedure puts status into the ALTER at the flush and returns true for the procedure.
        // Maximum readers falls through to a plain comparison.
        if (newValue.OptionKind == QueueOptionKind.ActivationExecuteAs ||
          newValue.OptionKind == QueueOptionKind.ActivationProcedureName ||
          newValue.OptionKind == QueueOptionKind.ActivationStatus)
        {
          if (m_addActivationOptions)
            return true;
          if (!ValuesEqual(m_sqlGenerator, oldValue, newValue))
          {
            m_addActivationOptions = true;
            BaseExpression.AddToList(m_statement.QueueOptions, m_activationOptions);
            return true;
          }
          m_activationOptions.Add(newValue);
          return false;
        }
        return !ValuesEqual(m_sqlGenerator, oldValue, newValue);
      }

      public void AddNewValue(QueueOption newValue)
      {
        // With defaultsSupport, a newly added EXECUTE AS SELF or POISON_MESSAGE_HANDLING ON is
        // left out of the ALTER; without it every new option is written.
        if (m_defaultsSupport)
        {
          if (newValue.OptionKind == QueueOptionKind.ActivationExecuteAs &&
              ((QueueExecuteAsOption)newValue).OptionValue.ExecuteAsOption == ExecuteAsOption.Self)
            return;
          if (newValue.OptionKind == QueueOptionKind.PoisonMessageHandlingStatus &&
            ((QueueStateOption)newValue).OptionState == OptionState.On)
            return;
        }

        m_statement.QueueOptions.Add(newValue);
      }

      /// <summary>
      /// The old value is not used; the new option is written as given.
      /// </summary>
      public void AddValueChange(QueueOption oldValue, QueueOption newValue)
      {
        m_statement.QueueOptions.Add(newValue);
      }

      /// <summary>
      /// Only a dropped POISON_MESSAGE_HANDLING OFF produces output, an explicit ON under
      /// defaultsSupport. Other dropped options add nothing here.
      /// </summary>
      public void AddDropValues(QueueOption oldValue)
      {
        if(m_defaultsSupport && oldValue.OptionKind == QueueOptionKind.PoisonMessageHandlingStatus &&
          ((QueueStateOption)oldValue).OptionState == OptionState.Off)
        {
          m_statement.QueueOptions.Add(new QueueStateOption
          {
            OptionKind = QueueOptionKind.PoisonMessageHandlingStatus,
            OptionState = OptionState.On
          });
        }
      }

      /// <summary>
      /// Both options are cast by option1's kind, so they must share it; GetMatchingValue pairs
      /// options only by kind. Kinds not listed here compare as equal.
      /// </summary>
      private static bool ValuesEqual(ISqlGenerator sqlGenerator, QueueOption option1, QueueOption option2)
      {
        if (option1.OptionKind == QueueOptionKind.ActivationExecuteAs)
          return BaseExpression.ValuesEqual(sqlGenerator, ((QueueExecuteAsOption)option1).OptionValue,
            ((QueueExecuteAsOption)option2).OptionValue);
        if (option1.OptionKind == QueueOptionKind.ActivationMaxQueueReaders)
          return BaseExpression.ValuesEqual(sqlGenerator, ((QueueValueOption)option1).OptionValue,
            ((QueueValueOption)option2).OptionValue);
        if (option1.OptionKind == QueueOptionKind.ActivationProcedureName)
          return BaseExpression.ValuesEqual(((QueueProcedureOption)option1).OptionValue,
            ((QueueProcedureOption)option2).OptionValue);
        if (option1.OptionKind == QueueOptionKind.ActivationStatus)
          return ((QueueStateOption)option1).OptionState == ((QueueStateOption)option2).OptionState;
        if (option1.OptionKind == QueueOptionKind.PoisonMessageHandlingStatus)
        {
          // Sometimes, it will be unspecified and then ON simple
          // Assure unspecified is never returned
          var o1 = NormalizedOptionState(option1, OptionState.On);
          var o2 = NormalizedOptionState(option2, OptionState.On);
          // Example: NotSet against ON compares ON with ON and is equal; NotSet against OFF is
          // not.
          return (o1 == o2);
        }
        // Retention and status compare raw states, so NotSet differs from an explicit ON or OFF.
        if (option1.OptionKind == QueueOptionKind.Retention)
          return ((QueueStateOption)option1).OptionState == ((QueueStateOption)option2).OptionState;
        if (option1.OptionKind == QueueOptionKind.Status)
          return ((QueueStateOption)option1).OptionState == ((QueueStateOption)option2).OptionState;
        return true;
      }

      /// <summary>
      /// Casts to QueueStateOption, so only state options may be passed. NotSet becomes
      /// defaultValue, which is itself NotSet unless a value is given.
      /// </summary>
      private static OptionState NormalizedOptionState(QueueOption option1, OptionState defaultValue = OptionState.NotSet) 
      {
        var value = ((QueueStateOption)option1).OptionState;
        return value == OptionState.NotSet ? defaultValue : value;
      }
    }
  }
}
