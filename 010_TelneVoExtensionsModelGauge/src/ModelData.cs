/*
 * Loads a model gauge's register setup from the "LDMDL_CONFIG" extension UI data: aliases, unlock
 * and lock command pairs, a rewrite register list and a table of data rows. Initialize must run
 * first, because every other member reads the static fields it fills. Unlock and Lock write their
 * command pairs, burst-read the whole table and retry until the table's contents show that the
 * switch took effect. A shared counter's StatusChanged event calls Unlock or Lock whenever its
 * boolean state flips. ReadRegisters and WriteRegisters move whole rows with burst transfers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;

namespace TelneVo.Extensions.ModelGauge
{
	internal static class ModelData
	{
		private static TelneVo.Data.ProgramData.Slave ModelGaugeSlave
		{
			get
			{
				return s_ExtUIData.DefaultSlave;
			}
		}

		private static IEnumerable<TelneVo.Data.ExtUIDataItem> LoadModelConfigs
		{
			get
			{
				return s_ExtUIData["LDMDL_CONFIG"];
			}
		}

		public static int NumOfRows
		{
			get
			{
				return s_ModelDataRegisters.Length;
			}
		}

		/// <summary>
		/// Reads the width of row 0, so it fails if no row has been loaded; Initialize checks for
		/// an empty table before it first uses this.
		/// </summary>
		public static int NumOfColumns
		{
			get
			{
				return s_ModelDataRegisters[0].Length;
			}
		}

		/// <summary>
		/// For example, 4 rows of 8 registers give 32, the number of values WriteRegisters
		/// consumes.
		/// </summary>
		public static int NumOfRegisters
		{
			get
			{
				return NumOfRows * NumOfColumns;
			}
		}

		public static Register[] Rewritings
		{
			get
			{
				return s_RewritingRegisters;
			}
		}

		public static Register[][] RegisterTable
		{
			get
			{
				return s_ModelDataRegisters;
			}
		}

		public static void Initialize(TelneVo.Data.ExtUIData extUIData)
		{
			s_ExtUIData = extUIData;

			// Aliases are loaded first because the command, rewrite and row loaders resolve names
			// through TranslateRegisterAlias or this table.
			s_RegisterAliases = new TelneVo.Library.PublicStringIndexedDictionaryType<string>(
				true, null, loadRegisterAliases("ALIAS"));

			s_ModelDataUnlockCommands = new RegisterValuePairList<Int32>(loadCommandRegisterValuePairs("UNLOCK").ToArray());
			s_ModelDataLockCommands = new RegisterValuePairList<Int32>(loadCommandRegisterValuePairs("LOCK").ToArray());

			s_RewritingRegisters = loadRewritingRegisters("REWRITE").ToArray();

			s_ModelDataRegisters = loadModelDataRegisters("DATA_ROW").ToArray();
			if (s_ModelDataRegisters.NullOrEmpty())
			{
				throw Exceptions.New<KeyNotFoundException>("DATA_ROW item is not found.");
			}
			// Every row must be as wide as row 0, which keeps the table rectangular and
			// NumOfRegisters exact.
			if (s_ModelDataRegisters.Any(_registerRow => _registerRow.Length != NumOfColumns))
			{
				throw Exceptions.New<FormatException>("DATA_ROW format is not valid.");
			}

			// Subscribing last means a status change only triggers Unlock or Lock once the command
			// lists and the table exist.
			s_ModelDataUnlocked.StatusChanged += onModelDataUnlockedStatusChanged;
		}

		/// <summary>
		/// Hands out a flag from the shared counter whose status changes drive Unlock and Lock.
		/// </summary>
		public static DisposableFlag GetUnlockOneTimeFlag()
		{
			return s_ModelDataUnlocked.GetOneTimeFlag();
		}

		public static void Unlock()
		{
			// Each attempt writes the unlock pairs, waits 100 microseconds and rereads the table.
			// It succeeds once any register holds a value other than 0 or 0xFFFF, and throws after
			// ten failed attempts.
			for (var tryCount = 0; tryCount < 10; ++tryCount)
			{
				s_ModelDataUnlockCommands.WriteDev();
				Delay.Microseconds(100);
				ReadRegisters();
				if (anyRegister(_register => _register.IntValue != 0 && _register.IntValue != 0xFFFF ))
				{
					return;
				}
			}
			throw Exceptions.New<Exception>("Couldn't unlock model access.");
		}

		public static void Lock()
		{
			// Mirrors Unlock: it succeeds only once every register reads 0 or 0xFFFF.
			for (var tryCount = 0; tryCount < 10; ++tryCount)
			{
				s_ModelDataLockCommands.WriteDev();
				Delay.Microseconds(100);
				ReadRegisters();
				if (!anyRegister(_register => _register.IntValue != 0 && _register.IntValue != 0xFFFF))
				{
					return;
				}
			}
			throw Exceptions.New<Exception>("Couldn't lock model access.");
		}

		public static void ReadRegisters()
		{
			foreach (var _registerRow in RegisterTable)
			{
				// The one-time flag from the row's value-changed event tap is held only while the
				// burst read runs.
				using (_registerRow.ValueChangedEventTap().GetOneTimeFlag())
				{
					_registerRow.BurstReadDev();
				}
			}
		}

		public static void WriteRegisters(IEnumerable<int> modelData)
		{
			// Values are taken in row-major order through a running index. ElementAt may
			// re-enumerate a lazy sequence, and too few values throw partway through, after the
			// earlier rows have already been written.
			var _modelDataIndex = 0;
			foreach (var _registerRow in RegisterTable)
			{
				using (_registerRow.ValueChangedEventTap().GetOneTimeFlag())
				{
					foreach (var _register in _registerRow)
					{
						_register.IntValue = modelData.ElementAt(_modelDataIndex++);
					}
					_registerRow.BurstWriteDev();
				}
			}
		}

		/// <summary>
		/// Tries the text as a register expression, then the expression mapped to it as an alias,
		/// then the alias key whose value it is. Returns null only when errorIfNotFound is false.
		/// </summary>
		public static Register TranslateRegisterAlias(string alias, TelneVo.Data.ProgramData.Slave slave = null, bool errorIfNotFound = true)
		{
			slave = slave ?? ModelGaugeSlave;

			Register _register;
			if (TryParseRegisterExpression(alias, out _register, slave))
			{
				return _register;
			}

			if (TryParseRegisterExpression(s_RegisterAliases[alias], out _register, slave))
			{
				return _register;
			}

			if (TryParseRegisterExpression(s_RegisterAliases.KeyOf(alias), out _register, slave))
			{
				return _register;
			}

			if (errorIfNotFound)
			{
				throw Exceptions.New<KeyNotFoundException>("Could not find Register by \"{0}\".", alias);
			}
			return null;
		}

		private static bool anyRegister(Func<Register, bool> predicate)
		{
			foreach (var _registerRow in RegisterTable)
			{
				if (_registerRow.Any(predicate))
				{
					return true;
				}
			}
			return false;
		}

		private static IEnumerable<KeyValuePair<string, string>> loadRegisterAliases(string configName)
		{
			// Each named child of the config node becomes an alias-to-expression pair.
			foreach (var item in LoadModelConfigs.NamedSingle(configName).ChildrenOrEmpty().Named())
			{
				var name = item.Name;
				var value = item.Value;

				yield return new KeyValuePair<string, string>(name, value);
			}
		}

		private static IEnumerable<RegisterValuePair<Int32>> loadCommandRegisterValuePairs(string commandName)
		{
			foreach (var item in LoadModelConfigs.NamedSingle(commandName).ChildrenOrEmpty().Named())
			{
				// Register names go through alias translation, so an unknown name throws during
				// Initialize.
				var register = TranslateRegisterAlias(item.Name, ModelGaugeSlave);
				var value = item.Value.ConvertSigned();
				yield return new RegisterValuePair<Int32>(register, value);
			}
		}

		private static IEnumerable<Register> loadRewritingRegisters(string configName)
		{
			// All children are used here, named or not, and each value is resolved as a register.
			foreach (var item in LoadModelConfigs.NamedSingle(configName).ChildrenOrEmpty())
			{
				yield return TranslateRegisterAlias(item.Value);
			}
		}

		private static IEnumerable<Register[]> loadModelDataRegisters(string configName)
		{
			foreach (var item in LoadModelConfigs.NamedSingle(configName).ChildrenOrEmpty())
			{
				yield return loadModelDataRowRegisters(item.Value);
			}
		}

		/// <summary>
		/// Tries the range directly, then with a leading alias key replaced by its expression, then
		/// with a leading expression replaced by its key. For example, with alias A mapped to E,
		/// "A" followed by a suffix is retried as E plus that suffix.
		/// </summary>
		private static Register[] loadModelDataRowRegisters(string expr)
		{
			Register[] _registerRow;
			if (TryParseRegisterRangeExpression(expr, out _registerRow, ModelGaugeSlave))
			{
				return _registerRow;
			}
			foreach (var _aliasKeyValue in s_RegisterAliases)
			{
				if (expr.StartsWith(_aliasKeyValue.Key) && TryParseRegisterRangeExpression(_aliasKeyValue.Value + expr.RemoveHead(_aliasKeyValue.Key.Length), out _registerRow, ModelGaugeSlave))
				{
					return _registerRow;
				}
			}
			foreach (var _aliasKeyValue in s_RegisterAliases)
			{
				if (expr.StartsWith(_aliasKeyValue.Value) && TryParseRegisterRangeExpression(_aliasKeyValue.Key + expr.RemoveHead(_aliasKeyValue.Value.Length), out _registerRow, ModelGaugeSlave))
				{
					return _registerRow;
				}
			}
			throw Exceptions.New<KeyNotFoundException>();
		}

		private static void onModelDataUnlockedStatusChanged(object sender, EventArgs e)
		{
			if (s_ModelDataUnlocked.BoolValue)
			{
				Unlock();
			}
			else
			{
				Lock();
			}
		}

		private static TelneVo.Data.ExtUIData s_ExtUIData = null;

		private static TelneVo.Library.PublicStringIndexedDictionaryType<string> s_RegisterAliases = null;

		/// <summary>
		/// Created when the class loads, but its handler is only attached in Initialize.
		/// </summary>
		private static TelneVo.Library.BoolCounter s_ModelDataUnlocked = new TelneVo.Library.BoolCounter();

		private static RegisterValuePairList<Int32>     s_ModelDataUnlockCommands = null;
		private static RegisterValuePairList<Int32>     s_ModelDataLockCommands = null;

		private static Register[] s_RewritingRegisters = null;

		private static Register[][] s_ModelDataRegisters = null;
	}
}
