<h2>@@@Title@@@</h2>
<table style="width:100%">
<tr>
<td style="width:50%"><p>First column text.</p></td>
<td style="width:50%"><p>Second column text.</p></td>
</tr>
</table>
