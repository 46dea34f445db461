<h2>@@@Title@@@</h2>
<table style="width:100%">
<tr>
<td style="width:30%"><img src="/images/no-image.jpg" alt="" /></td>
<td><p>Text beside the image.</p></td>
</tr>
</table>
